/*
 * Serves, in order, the segments of the group's first scene, which must already be loaded;
 * RoadSegmentSceneLoader retrieves them synchronously and then unloads that scene.
 */
using System.Collections.Generic;
using GALDETRO.GamePlay.RoadLine.RoadSegmentsScene;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity.RoadSegmentsScene {
    public class StoryRoadSegmentsScene : RoadSegmentsReposity {
        [SerializeField] private RoadSegmentsSceneGroup roadSegmentsSceneGroup;

        private List<RoadSegment> roadSegments = new List<RoadSegment>();

        protected override void Initialize() {
            instantiateOutput = false;

            // The callback runs inside this call, so the buffer is filled before Initialize
            // returns; if the scene is not loaded, the buffer stays empty and every request gets
            // the base empty segment.
            RoadSegmentSceneLoader.Current.TryRetrievingRoadSegmentScene(roadSegmentsSceneGroup.AllSceneNames[0], OnFinishLoadingRoadSegmentsScene);
        }

        protected override RoadSegment OnNextRoadSegment() {
            if (roadSegments.Count == 0) {
                return null;
            }
            RoadSegment result = roadSegments[0];
            roadSegments.RemoveAt(0);

            return result;
        }

        private void OnFinishLoadingRoadSegmentsScene(RoadSegmentsSceneLoadingResult result) {
            roadSegments.AddRange(result.RoadSegments);
        }
    }
}
