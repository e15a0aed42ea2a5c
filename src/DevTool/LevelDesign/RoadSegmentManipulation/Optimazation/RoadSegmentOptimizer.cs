/*
 * An empty component that requires a RoadSegment on the same GameObject.
 */
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.Optimazation
{
    [RequireComponent(typeof(RoadSegment))]
    public class RoadSegmentOptimizer : MonoBehaviour
    {

    }
}
