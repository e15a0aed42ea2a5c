// What the menu scenes share: the loading-screen prefab, scene loaders, the GamePlayLauncher with
// its template settings (assets, built once), analytics, background music and UI buttons with
// their click sound.
using System.Linq;
using GALDETRO.DevTool;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.Platform.Analytics;
using GALDETRO.Sound;
using GALDETRO.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GALDETRO.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Built on first use and then shared by every SceneLoader these builders make, so the
        /// prefab asset exists only once.
        /// </summary>
        private static LoadingScreen loadingScreenPrefab;
        /// <summary>
        /// All eight templates are made together in Launcher, so a null tutorialSetting means none
        /// of them exist yet.
        /// </summary>
        private static GameSetting tutorialSetting, endlessSetting, testSetting;
        private static GameSetting[] storySettings;

        /// <summary>The loading-screen prefab (an asset): a GamePlayLoadingScreenTest with its Text.</summary>
        private static LoadingScreen LoadingScreenPrefab()
        {
            // Unity's null test also holds for a destroyed object, so a destroyed prefab would be
            // built again.
            if (loadingScreenPrefab == null)
            {
                var go = Build.Prefab("LoadingScreen");
                var text = Build.Text("LoadingProgress", go.transform);
                loadingScreenPrefab = Build.Add<GamePlayLoadingScreenTest>(go, "progressText", text);
            }
            return loadingScreenPrefab;
        }

        /// <summary>
        /// Every loader made here uses the one shared prefab as its loading-screen prototype.
        /// </summary>
        private static SceneLoader SceneLoader(GameObject go) =>
            Build.Add<SceneLoader>(go, "loadingScreenPrototype", LoadingScreenPrefab());

        /// <summary>The launcher, on one object with its own SceneLoader, holding the templates.</summary>
        private static GamePlayLauncher Launcher()
        {
            // Needs Segments.Register to have run first, as Scenes.Register does; otherwise
            // Segments.Stories is null and the story lookups throw.
            if (tutorialSetting == null)
            {
                tutorialSetting = Setting("TutorialSetting", GameMode.Tutorial, 0, Segments.Tutorial, false, "TutorialMusic");
                endlessSetting = Setting("EndlessSetting", GameMode.Endless, 0, Segments.Endless, true, "EndlessMusic0", "EndlessMusic1");
                // The test template plays story 0's segments, with story id 0.
                testSetting = Setting("TestSetting", GameMode.Test, 0, Segments.Stories[0], false, "TestMusic");
                // Template i gets story id i and Segments.Stories[i], matching the launcher's
                // list, which is indexed by story id.
                storySettings = Enumerable.Range(0, 5).Select(i =>
                    Setting("StorySetting" + i, GameMode.Story, i, Segments.Stories[i], true, "StoryMusic" + i)).ToArray();
            }
            // Every call makes a new launcher with its own SceneLoader, while all launchers share
            // the same template assets.
            var go = Build.Obj("GamePlayLauncher");
            return Build.Add<GamePlayLauncher>(go, "sceneLoader", SceneLoader(go),
                "tutorialSettingTemplate", tutorialSetting, "endlessSettingTemplate", endlessSetting,
                "testSettingTemplate", testSetting, "storySettingTemplates", storySettings);
        }

        /// <summary>
        /// Each template starts with prototype 0, level 0 and speed 6; the launcher overwrites
        /// mode, story, character and level in the clone it makes from it.
        /// </summary>
        private static GameSetting Setting(string name, GameMode mode, int storyId, RoadSegmentsSceneGroup group,
            bool saveCoins, params string[] music)
        {
            var s = ScriptableObject.CreateInstance<GameSetting>();
            s.name = name;
            Build.Set(s, "gameMode", mode);
            Build.Set(s, "storyId", storyId);
            Build.Set(s, "roadSegmentsSceneGroup", group);
            Build.Set(s, "playerPrototype", PlayerPrototype.GetPlayerPrototypeById(0));
            Build.Set(s, "playerLevel", 0);
            Build.Set(s, "initialSpeed", 6f);
            Build.Set(s, "backgroundMusic", music.Select(Build.Clip));
            // Story and endless templates keep coins; tutorial and test ones do not.
            Build.Set(s, "saveCoins", saveCoins);
            return s;
        }

        /// <summary>The scene's screen view (and, on the first scene, the start of tracking).</summary>
        private static GoogleAnalyticsComponent Analytics(string screenName, bool startTracking = false) =>
            Build.Add<GoogleAnalyticsComponent>(Build.Obj("Analytics"), "screenName", screenName,
                "sendStartTrackingAtAwake", startTracking, "trackingId", "UA-00000000-1");

        /// <summary>
        /// Each call adds another BackgroundMusic object, which plays the clip in a loop from wake.
        /// </summary>
        private static void Music(string clip) =>
            Build.Add<BackgroundMusicTriggerer>(Build.Obj("BackgroundMusic"), "backgroundMusic", Build.Clip(clip),
                "loop", true, "playAtWake", true);

        /// <summary>A UI button: its listeners, the analytics click event and the click sound.</summary>
        private static Button UiButton(string name, Transform parent, GoogleAnalyticsComponent analytics, params UnityAction[] onClick)
        {
            var button = Build.Button(name, parent, onClick);
            // The analytics event names the button by the name it was built under.
            button.onClick.AddPersistentListener(() => analytics.SendButtonEvent(name));
            // Every button built here plays the same ButtonClick clip.
            Build.Add<ButtonEffectSoundTriggerer>(button.gameObject, "effectSound", Build.Clip("ButtonClick"), "button", button);
            return button;
        }
    }
}
