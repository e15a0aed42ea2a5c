/*
 * Abstract base for components that work on the RoadSegmentsManager beside them. The required
 * component is fetched on first access and then cached.
 */
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation
{
    [RequireComponent(typeof(RoadSegmentsManager))]
    public abstract class RoadSegmentsManipulator : MonoBehaviour
    {
        private RoadSegmentsManager roadSegmentsManager;

        protected RoadSegmentsManager RoadSegmentsManager
        {
            get
            {
                // Unity's null check also treats a destroyed component as null, so a destroyed
                // cache is fetched again.
                if (roadSegmentsManager == null)
                    roadSegmentsManager = GetComponent<RoadSegmentsManager>();
                return roadSegmentsManager;
            }
        }
    }
}
