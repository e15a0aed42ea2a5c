/*
 * Plain result holder for a scene export: whether it succeeded, the scene name and a level number.
 */
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.RoadSegmentsScene
{
    public class RoadSegmentsSceneExportResult
    {
        public bool Successful { get; set; }

        public string SceneName { get; set; }

        public int Level { get; set; }
    }
}
