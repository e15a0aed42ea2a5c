using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation
{
    /// <summary>
    /// repack segments to match scene's design
    /// </summary>
    public class RoadSegmentsHorizontalAlignment : RoadSegmentsManipulator
    {

    }
}
