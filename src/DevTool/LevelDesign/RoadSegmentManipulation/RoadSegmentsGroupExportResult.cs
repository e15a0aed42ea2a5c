/*
 * Plain result holder reporting whether a group export succeeded and which RoadSegmentsGroup
 * prefab it produced.
 */
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation
{
    public class RoadSegmentsGroupExportResult
    {
        public bool Successful { get; set; }

        public RoadSegmentsGroup RoadSegmentsGroupPrefab { get; set; }
    }
}
