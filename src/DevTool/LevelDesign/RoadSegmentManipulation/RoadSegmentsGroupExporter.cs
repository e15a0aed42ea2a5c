using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation
{
    /// <summary>
    /// Export the RoadSegmentsGroup to Prefab.
    /// </summary>
    public class RoadSegmentsGroupExporter : RoadSegmentsManipulator
    {
    }
}
