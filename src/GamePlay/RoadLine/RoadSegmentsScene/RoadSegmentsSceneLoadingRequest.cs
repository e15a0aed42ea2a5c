/*
 * Holds a scene name and an optional finish callback, queued by RoadSegmentSceneLoader and read
 * again once that scene has loaded.
 */
using System;

namespace GALDETRO.GamePlay.RoadLine.RoadSegmentsScene {
    public class RoadSegmentsSceneLoadingRequest {
        private string sceneName;
        /// <summary>
        /// When null, the loaded segments are not moved out of their scene and are unloaded along
        /// with it.
        /// </summary>
        private Action<RoadSegmentsSceneLoadingResult> finishCallback;

        public RoadSegmentsSceneLoadingRequest(string sceneName, Action<RoadSegmentsSceneLoadingResult> finishCallback) {
            SceneName = sceneName;
            FinishCallback = finishCallback;
        }

        public string SceneName { get => sceneName; private set => sceneName = value; }
        public Action<RoadSegmentsSceneLoadingResult> FinishCallback { get => finishCallback; private set => finishCallback = value; }
    }
}
