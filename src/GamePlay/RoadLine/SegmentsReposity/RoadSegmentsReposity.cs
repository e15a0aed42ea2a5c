/*
 * Base for segment sources: subclasses choose the next segment, while the base runs Initialize on
 * Awake or on the first request if that comes earlier. It replaces a null pick with a fresh empty
 * segment and copies every other pick unless a subclass has cleared instantiateOutput.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity {
    public abstract class RoadSegmentsReposity : MonoBehaviour {
        /// <summary>
        /// Length of the empty segment used when a subclass returns null.
        /// </summary>
        private const float emptyRoadSegmentLength = 10.24f;
        private bool isInitialized;
        /// <summary>
        /// Subclasses that hand out segments already present in a scene set this to false so those
        /// objects are returned as they are.
        /// </summary>
        protected bool instantiateOutput = true;


        protected void Awake() {
            Initialize();
            isInitialized = true;
        }


        protected virtual void Initialize() {}

        public RoadSegment NextRoadSegment() {
            if (isInitialized) {
                return GetNextRoadSegment();
            } else {
                Initialize();
                isInitialized = true;
                return GetNextRoadSegment();
            }
        }

        protected abstract RoadSegment OnNextRoadSegment();

        private RoadSegment GetNextRoadSegment() {
            RoadSegment nextSegment = OnNextRoadSegment();
            if (nextSegment == null) {
                return Instantiate(RoadSegment.GetEmptyRoadSegment(emptyRoadSegmentLength));
            }

            if(instantiateOutput)
                return Instantiate(nextSegment);
            
            return nextSegment;
        }
    }
}
