/*
 * Clones every scene in the group synchronously at start, then hands out a random buffered segment
 * on each request, removing it from the buffer and queuing an asynchronous clone of a random scene
 * to refill it.
 */
using System.Collections.Generic;
using GALDETRO.GamePlay.CloneRoadSegment;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity.RoadSegmentsScene {
    public class RandomRoadSegmentsScene : RoadSegmentsReposity {
        [SerializeField] private RoadSegmentsSceneGroup roadSegmentsSceneGroup;

        private readonly List<RoadSegment> roadSegments = new List<RoadSegment>();

        protected override void Initialize() {
            instantiateOutput = false;

            //Load all first roadSegment. Dont use the async cloneLoader
            for (int i = 0; i < roadSegmentsSceneGroup.AllSceneNames.Length; i++) {
                roadSegments.AddRange(CloneRoadSegmentLoader.Current.CloneRoadSegmentsSceneImmediately(roadSegmentsSceneGroup.AllSceneNames[i]));
            }
            // When the initial clones produced no segments, one asynchronous clone is queued so
            // the buffer can fill.
            if (roadSegments.Count == 0) {
                LoadNext();
            }
        }

        protected override RoadSegment OnNextRoadSegment() {
            if (roadSegments.Count == 0) {
                return null;
            }
            RoadSegment result = roadSegments[Random.Range(0, roadSegments.Count)];
            // Removes by reference, taking out exactly the segment that was picked.
            roadSegments.Remove(result);

            // Queues one scene per handout; since a scene can hold several segments, the buffer
            // can grow over time.
            LoadNext();

            return result;
        }

        private void LoadNext() {
            string sceneName = roadSegmentsSceneGroup.AllSceneNames[Random.Range(0, roadSegmentsSceneGroup.AllSceneNames.Length)];
            CloneRoadSegmentLoader.Current.AddClonningRoadSegmentsSceneRequest(sceneName, OnFinishClonningRoadSegmentsScene);
        }
        
        private void OnFinishClonningRoadSegmentsScene(RoadSegment[] result) {
            roadSegments.AddRange(result);
        }
    }
}
