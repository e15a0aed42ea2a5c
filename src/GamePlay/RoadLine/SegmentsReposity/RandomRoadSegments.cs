/*
 * Returns a random segment from one group on every request, with repeats allowed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity {
    public class RandomRoadSegments : RoadSegmentsReposity {
        [SerializeField] private RoadSegmentsGroup roadSegmentsGroup;
        private List<RoadSegment> roadSegments = new List<RoadSegment>();


        protected override void Initialize() {
            // Keeps a reference to the group's own list rather than a copy.
            roadSegments = roadSegmentsGroup.RoadSegments;
            CheckRoadSegments();
        }
        private void CheckRoadSegments() {
        }


        protected override RoadSegment OnNextRoadSegment() {
            int rndId = Random.Range(0, roadSegments.Count);
            return roadSegments[rndId];
        }
    }
}
