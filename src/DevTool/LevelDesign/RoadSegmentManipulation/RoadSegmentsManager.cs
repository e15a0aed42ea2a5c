/*
 * An empty MonoBehaviour that RoadSegmentsManipulator requires on its GameObject.
 */
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation
{
    public class RoadSegmentsManager : MonoBehaviour
    {
        
    }
}
