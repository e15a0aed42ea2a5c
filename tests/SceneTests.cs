/*
 * Loads a second scene through SceneLoader with activation held, checks the mapped progress on its
 * loading screen, and shows that the active scene changes only after ActivateLaunchingProcess.
 */
using System;
using System.Linq;
using GALDETRO.DevTool;
using GALDETRO.Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Scene loading: SceneLoader with its loading screen, held activation and a second load refused.</summary>
    public class SceneTests : World
    {
        [Fact]
        public void SceneLoaderShowsMappedProgressHoldsActivationAndRefusesASecondLoad()
        {
            Load("Scenes/Start");
            var prefab = Build.Prefab("LoadingScreen");
            // The loading screen prototype is a prefab with a LoadingProgress text child; the test
            // expects exactly one active text of that name while loading.
            var screen = Build.Add<GamePlayLoadingScreenTest>(prefab, "progressText", Build.Text("LoadingProgress", prefab.transform));
            // progressFrom 0.1 and progressTo 0.6 set the range that load progress is mapped into
            // for the screen.
            var loader = Build.Add<SceneLoader>(Build.Obj("Loader"), "sceneName", "Scenes/Next",
                "loadingScreenPrototype", screen, "progressFrom", 0.1f, "progressTo", 0.6f);
            Build.ActivateAll();

            loader.SetAutoActivateSceneFlag(false);
            loader.StartLoading();
            // A second StartLoading while one is running throws.
            Assert.Throws<Exception>(() => loader.StartLoading());
            Frames(1f);

            var shown = StandIn.Objects.Where(o => o.name == "LoadingProgress" && o.activeInHierarchy).Select(o => o.GetComponent<Text>().text);
            // After a second of frames with activation held, the screen reads 55% and the start
            // scene is still active.
            Assert.Equal(new[] { "Loading: 55%" }, shown);
            Assert.Equal("Scenes/Start", SceneManager.GetActiveScene().name);

            // Releasing activation lets the load finish within 0.2 seconds of frames.
            loader.ActivateLaunchingProcess();
            Frames(0.2f);
            Assert.Equal("Scenes/Next", SceneManager.GetActiveScene().name);
        }
    }
}
