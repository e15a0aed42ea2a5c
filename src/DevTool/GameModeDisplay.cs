/*
 * An empty MonoBehaviour marked to run in edit mode as well as play mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.DevTool
{
    [ExecuteInEditMode]
    public class GameModeDisplay : MonoBehaviour
    {

    }
}
