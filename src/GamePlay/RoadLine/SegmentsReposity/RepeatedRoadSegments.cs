/*
 * Cycles endlessly through the serialized segments in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity {
    public class RepeatedRoadSegments : RoadSegmentsReposity {
        [SerializeField] private List<RoadSegment> segments = new List<RoadSegment>();
        /// <summary>
        /// Starts at -1 so the first increment yields 0; with 3 segments the order is 0, 1, 2, 0, …
        /// </summary>
        private int currentIndex = -1;

        protected override void Initialize() {
            ValidateSegments();
        }
        private void ValidateSegments() {
        }

        protected override RoadSegment OnNextRoadSegment() {
            currentIndex++;
            if (currentIndex == segments.Count) {
                currentIndex = 0;
            }

            return segments[currentIndex];
        }
    }
}
