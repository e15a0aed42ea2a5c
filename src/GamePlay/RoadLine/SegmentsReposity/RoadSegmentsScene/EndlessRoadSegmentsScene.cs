/*
 * Keeps a FIFO buffer of segments cloned from scenes. The first scene on the route is cloned
 * synchronously. Whenever the buffer holds fewer than minRoadSegments, one asynchronous clone
 * request is queued: for the next scene on the route, or, once the route is used up, for a random
 * scene from the top extreme levels. Each handout and each completed clone checks the buffer
 * again, so several requests can be pending at once.
 */
using System.Collections.Generic;
using GALDETRO.GamePlay.CloneRoadSegment;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity.RoadSegmentsScene {
    public class EndlessRoadSegmentsScene : RoadSegmentsReposity {
        [SerializeField] private RoadSegmentsSceneGroup roadSegmentsSceneGroup;
        [SerializeField, Space] private int minRoadSegments = 10;
        [SerializeField] private int numberOfExtremeRoadSegments = 2;

        private string[] allScenesNames;
        private int[] endlessBeforeExtremeRoute;
        private bool extremeLevelFlag;

        private readonly List<RoadSegment> roadSegments = new List<RoadSegment>();
        /// <summary>
        /// Starts at 1 because route index 0 is cloned synchronously in Initialize.
        /// </summary>
        private int currentBeforExtremeRouteIndex = 1;


        protected override void Initialize() {
            // Cloned segments already exist in the scene, so the base must not copy them again.
            instantiateOutput = false;
            allScenesNames = roadSegmentsSceneGroup.AllSceneNames;
            roadSegmentsSceneGroup.GenerateEndlessBeforeExtremeRoute();
            endlessBeforeExtremeRoute = roadSegmentsSceneGroup.EndlessBeforeExtremeRoute;

            roadSegments.AddRange(CloneRoadSegmentLoader.Current.CloneRoadSegmentsSceneImmediately(allScenesNames[endlessBeforeExtremeRoute[0]])); // First we dont wait the async clon result

            LoadNextIfConditionMet();
        }

        private void LoadNextIfConditionMet() {
            if (roadSegments.Count < minRoadSegments) {
                LoadNext();
            }
        }
        private void LoadNext() {
            if (extremeLevelFlag) {
                CloneRoadSegmentLoader.Current.AddClonningRoadSegmentsSceneRequest(
                       roadSegmentsSceneGroup.GetExtremeSceneName(numberOfExtremeRoadSegments), OnFinishLoadingRoadSegmentsScene);
            } else {
                string sceneName = allScenesNames[endlessBeforeExtremeRoute[currentBeforExtremeRouteIndex]];
                CloneRoadSegmentLoader.Current.AddClonningRoadSegmentsSceneRequest(sceneName, OnFinishLoadingRoadSegmentsScene);

                currentBeforExtremeRouteIndex++;
                // After the last route entry, every later request comes from the extreme levels.
                if (currentBeforExtremeRouteIndex == endlessBeforeExtremeRoute.Length) {
                    extremeLevelFlag = true;
                }
            }
        }
        
        protected override RoadSegment OnNextRoadSegment() {
            if (roadSegments.Count == 0) {
                // Returning null makes the base supply an empty segment while clones are still
                // pending.
                return null;
            }
            RoadSegment result = roadSegments[0];
            roadSegments.RemoveAt(0);
            LoadNextIfConditionMet();

            return result;
        }

        /// <summary>
        /// Cancels queued clone requests and deactivates the global async clone object.
        /// </summary>
        public void OnEndGame() {
            CloneRoadSegmentLoader.Current.CancelAllCurrentRequests();
            CloneAsync.CloneAsyncGlobal.Current.gameObject.SetActive(false);
        }

        private void OnFinishLoadingRoadSegmentsScene(RoadSegment[] result) {
            roadSegments.AddRange(result);
            LoadNextIfConditionMet();
        }
    }
}
