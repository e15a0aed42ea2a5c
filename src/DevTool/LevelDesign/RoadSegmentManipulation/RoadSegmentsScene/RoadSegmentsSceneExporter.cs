using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.RoadSegmentsScene
{
    /// <summary>
    /// Export the scene to a simple named scenes.
    /// In fact, it packages actually design scenes into simple min-design format that we can edit easier.
    /// </summary>
    public class RoadSegmentsSceneExporter : RoadSegmentsManipulator
    {

    }
}
