using UnityEngine;
using GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation;

namespace GALDETRO.DevTool.LevelDesign
{
    /// <summary>
    /// Force an object with the same local position (up to Y) as the working RoadSegment.
    /// It only applies for objects that act as parents for RoadSegments.
    /// </summary>
    [DisallowMultipleComponent]
    public class LocalTransformPinner : MonoBehaviour
    {

    }
}
