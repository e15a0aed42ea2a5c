/*
 * Exercises the dev tools and helper components in built worlds. It covers the launcher test
 * setters, the loading screen text, clicks driven by a key, delayed deactivation, and story
 * presets. It also covers path string helpers, the click handlers on a preview button, and the
 * label, texture, placement and scale helpers.
 */
using System.Collections.Generic;
using GALDETRO.DevTool;
using GALDETRO.DevTool.Helper;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.GameLogicHelper;
using GALDETRO.GamePlay.Player;
using GALDETRO.Host;
using GALDETRO.PlayerProgress;
using GALDETRO.PlayerProgress.PresetData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Dev tools and the plugin helper components.</summary>
    public class ToolTests : World
    {
        [Fact]
        public void DevToolsSetTheLauncherShowProgressClickKeysSleepAndApplyPresets()
        {
            var launcher = Build.Add<GamePlayLauncher>(Build.Obj("Launcher"));
            var prototypes = new[] { PlayerPrototype.GetPlayerPrototypeById(0), PlayerPrototype.GetPlayerPrototypeById(1) };
            var launcherTest = Build.Add<GamePlayLauncherTest>(Build.Obj("LauncherTest"), "gamePlayLauncher", launcher, "PlayerPrototypes", prototypes);
            var screen = Build.Add<GamePlayLoadingScreenTest>(Build.Obj("LoadingScreen"), "progressText", Build.Text("Progress", null));
            var sleeper = Build.Obj("Sleeper");
            Build.Add<AutoSleep>(Build.Obj("AutoSleep"), "subjectGameObject", sleeper, "delayTime", 0.5f);
            bool clicked = false;
            Build.Add<ButtonKey>(Build.Button("KeyButton", null, () => clicked = true).gameObject);
            Build.ActivateAll();

            Assert.Equal(GamePlay.GameMode.Endless, launcher.GameMode);
            // SetGameMode(3) gives Story mode with story id 1, the prototype is picked by index
            // from PlayerPrototypes, and a level of 4.7 becomes 4.
            launcherTest.SetGameMode(3);
            launcherTest.SetPlayerPrototype(1);
            launcherTest.SetPlayerLevel(4.7f);
            Assert.Equal(GamePlay.GameMode.Story, launcher.GameMode);
            Assert.Equal(1, launcher.StoryId);
            Assert.Same(prototypes[1], launcher.PlayerPrototype);
            Assert.Equal(4, launcher.PlayerLevel);

            // 0.456 shows as 45%, cut down rather than rounded to 46.
            screen.OnAdvancing(0.456f);
            Assert.Equal("Loading: 45%", ((Text)Build.Get(screen, "progressText")).text);

            // Pressing Q, then two frames, is enough for ButtonKey to click its button.
            StandIn.Key(KeyCode.Q);
            Frames(2 * Step);
            Assert.True(clicked);
            // 0.6 seconds passes AutoSleep's 0.5 second delay, after which the sleeper is
            // inactive.
            Frames(0.6f);
            Assert.False(sleeper.activeSelf);

            var preset = ScriptableObject.CreateInstance<StoryProgressPreset>();
            preset.finishedStories = new List<int> { 1, 3 };
            // Apply is non-public, so it is called by reflection; it writes the preset's list into
            // StoryProgress in the same order.
            typeof(StoryProgressPreset).GetMethod("Apply", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(preset, null);
            Assert.Equal(new[] { 1, 3 }, StoryProgress.Instance.FinishedStories);

            // The folder path drops the last slash and the file name; passing false returns the
            // file name without its extension.
            Assert.Equal("a/b", StringHelper.ExtractFolderPath("a/b/c.txt"));
            Assert.Equal("c", StringHelper.ExtractFileName("a/b/c.txt", false));
        }

        [Fact]
        public void PreviewButtonClickLoadsTheSceneOpensTheUrlAndSendsTheMessage()
        {
            var receiver = Build.Obj("Receiver");
            var trigger = Build.Add<TimeTrigger>(receiver);
            var button = Build.Obj("PreviewButton");
            var preview = Build.Add<DefaultPreviewButton>(button);
            Build.Add<SAOpenUrlOnClick>(button, "url", "http://localhost/help");
            Build.Add<SASendMessageOnClick>(button, "Reciver", receiver, "MethodName", "StartCountingDown");
            Build.Add<SALoadedSceneOnClick>(button, "levelName", "Scenes/Credits");
            Build.ActivateAll();
            // The trigger starts disabled, so finding it enabled after the click shows that the
            // message reached the receiver.
            Assert.False(trigger.enabled);

            // One click runs each handler on the button object: the URL opener prints the URL to
            // the captured output, the sender calls StartCountingDown on the receiver, and the
            // scene loader switches the active scene.
            string log = Capture(preview.Click);

            Assert.Contains("http://localhost/help", log);
            Assert.True(trigger.enabled);
            Assert.Equal("Scenes/Credits", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LabelTextureAndPlacementHelpersSetTheirTargets()
        {
            var label = Build.Obj("Label");
            Build.Add<TextMesh>(Build.Obj("Title", label.transform));
            Build.Add<TextMesh>(Build.Obj("Shadow", label.transform));
            // SA_Label sits on a parent with two TextMesh children, and setting its text reaches
            // both.
            var saLabel = Build.Add<SA_Label>(label);
            var quad = Build.Obj("Quad");
            Build.Add<MeshRenderer>(quad).material = new Material(Shader.Find("Sprites/Default"));
            var texture = Build.Add<SA_Texture>(quad);
            var camera = Build.Obj("Camera", null, 0, 0);
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            Build.Add<Camera>(camera).orthographicSize = 5;
            Build.ActivateAll();

            saLabel.text = "Hello";
            Assert.All(label.GetComponentsInChildren<TextMesh>(), t => Assert.Equal("Hello", t.text));
            var picture = new Texture2D();
            texture.texture = picture;
            Assert.Same(picture, quad.GetComponent<Renderer>().material.mainTexture);

            // UpperRight places the quad in the positive quadrant of the main camera's view.
            quad.ScreenPlacement(ScreenPosition.UpperRight);
            Assert.True(quad.transform.position.x > 0 && quad.transform.position.y > 0);
            var scaled = Build.Obj("Scaled");
            // With only the start calculation and an XMaxSize of 50, the x scale ends above 1.
            Build.Add<XScaleModifayer>(scaled, "calulateStartOnly", true, "XMaxSize", 50f);
            // A second ActivateAll wakes the component that was added after the first one.
            Build.ActivateAll();
            Assert.True(scaled.transform.localScale.x > 1);
        }
    }
}
