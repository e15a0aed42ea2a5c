/*
 * Carries a scene name and an array copy of that scene's road segments, which have been moved into
 * the loader's scene before this result reaches the callback.
 */
namespace GALDETRO.GamePlay.RoadLine.RoadSegmentsScene {
    public class RoadSegmentsSceneLoadingResult {
        private string sceneName;
        private RoadSegment[] roadSegments;

        public RoadSegmentsSceneLoadingResult(string sceneName, RoadSegment[] roadSegments) {
            SceneName = sceneName;
            RoadSegments = roadSegments;
        }

        public RoadSegment[] RoadSegments { get => roadSegments; private set => roadSegments = value; }
        public string SceneName { get => sceneName; private set => sceneName = value; }
    }
}
