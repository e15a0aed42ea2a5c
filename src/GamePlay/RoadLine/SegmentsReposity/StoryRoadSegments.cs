/*
 * Serves each group's segments in list order, group after group, exactly once, and then returns
 * empty segments of length 20 for good. The first call needs at least one group with at least one
 * segment.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity {
    public class StoryRoadSegments : RoadSegmentsReposity {
        private const float EmptyRoadSegmentLength = 20f;
        [SerializeField] private List<RoadSegmentsGroup> roadSegmentsGroups = new List<RoadSegmentsGroup>();


        private int currentGroupId;
        private int currentSegmentId;
        private bool outOfSegmentFlag;


        protected override void Initialize() {
            CheckRoadSegmentsGroups();
        }
        private void CheckRoadSegmentsGroups() {
        }


        protected override RoadSegment OnNextRoadSegment() {
            return GetNextRoadSegment();
        }

        private RoadSegment GetNextRoadSegment() {
            if (outOfSegmentFlag) {
                return RoadSegment.GetEmptyRoadSegment(EmptyRoadSegmentLength);
            }

            RoadSegment targetSegment = roadSegmentsGroups[currentGroupId].RoadSegments[currentSegmentId];
            NextIds();
            return targetSegment;
        }

        private void NextIds() {
            NextSegmentId();
            if (currentSegmentId == 0) {
                NextGroupId();
            }
            // Example: two groups of 3 segments; the sixth pick wraps the segment index to 0,
            // moves the group index to 2, and sets the flag, so the seventh call returns an empty
            // segment.
            if (currentGroupId >= roadSegmentsGroups.Count) {
                outOfSegmentFlag = true;
            }
        }

        private void NextSegmentId() {
            // Select next segment from group
            currentSegmentId++;
            if (currentSegmentId == roadSegmentsGroups[currentGroupId].RoadSegments.Count) {
                currentSegmentId = 0;
            }
        }
        private void NextGroupId() {
            // Go to next group
            currentGroupId++;
        }
    }
}
