/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using GALDETRO.GamePlay.CloneRoadSegment;
using UnityEngine;


namespace GALDETRO.GamePlay
{
    public class GameModeSpecificInitializer : MonoBehaviour
    {

    }
}
