// "Scenes/GamePlayPreloader": after 0.1 s RoadSegmentsPreloader loads the bonus and level segment
// scenes behind a loading screen, harvests them into the clone dictionary, then adds
// "Scenes/GamePlay". The clone loader sits on its own root, since a second one (after an endless
// run kept the first) destroys its own object; CloneAsyncGlobal too, since the endless road
// deactivates its object at game over.
using GALDETRO.CloneAsync;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.CloneRoadSegment;
using GALDETRO.GamePlay.RoadLine.RoadSegmentsScene;
using UnityEngine.SceneManagement;

namespace GALDETRO.Host
{
    public static partial class Scenes
    {
        private static void BuildGamePlayPreloader(Scene scene)
        {
            Analytics("GamePlayPreloader");
            var loader = Build.Add<MultiAddictiveScenesLoader>(Build.Obj("MultiAddictiveScenesLoader"),
                "loadingScreenPrototype", LoadingScreenPrefab());
            Build.Add<RoadSegmentSceneLoader>(Build.Obj("RoadSegmentSceneLoader"));
            Build.Add<CloneRoadSegmentLoader>(Build.Obj("CloneRoadSegmentLoader"));
            Build.Add<CloneAsyncGlobal>(Build.Obj("CloneAsyncGlobal"));
            Build.Add<RoadSegmentsPreloader>(Build.Obj("RoadSegmentsPreloader"), "multiAddictiveScenesLoader", loader,
                "bonusScenes", Segments.Bonus, "totalBonusProgress", 0.25f, "totalLevelProgress", 0.25f);
        }
    }
}
