using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.RoadSegmentsScene
{
    /// <summary>
    /// Export all RoadSegmentsManipulator from a list of source scenes.
    /// </summary>
    public class RoadSegmentsScenesGroupExporter : MonoBehaviour
    {
    }
}
