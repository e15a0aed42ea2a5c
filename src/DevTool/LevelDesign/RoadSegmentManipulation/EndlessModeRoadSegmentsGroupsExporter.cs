using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation
{
    /// <summary>
    /// Export the EndlessGameController's RoadSegmentsGroup to Prefab.
    /// </summary>
    public class EndlessModeRoadSegmentsGroupsExporter : MonoBehaviour
    {
    }
}
