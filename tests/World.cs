// Each test starts from a clean world: the engine stand-in emptied, a fresh PlayerPrefs file, the
// game's kept singletons dropped, and the host's scene builders registered.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GALDETRO.GamePlay.Player.StateMachine;
using GALDETRO.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALDETRO.Tests
{
    /// <summary>
    /// xUnit builds a new test class instance for each test and disposes it afterwards, so the
    /// constructor and Dispose bracket every test.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected const float Step = Program.Step;
        /// <summary>
        /// The GUID gives each test its own temporary prefs file, so saved progress cannot carry
        /// over from one test to the next.
        /// </summary>
        private readonly string prefsPath = Path.Combine(Path.GetTempPath(), "galdetro-" + Guid.NewGuid() + ".json");

        protected World()
        {
            Environment.SetEnvironmentVariable("GALDETRO_PREFS", prefsPath);
            StandIn.Reset();
            DropKeptSingletons();
            Scenes.Register();
        }

        public void Dispose()
        {
            StandIn.Reset();
            // File.Delete does nothing when the test never wrote the file.
            File.Delete(prefsPath);
        }

        /// <summary>Static singletons, "current" objects and once-flags of the game's classes go back to unset.</summary>
        private static void DropKeptSingletons()
        {
            foreach (var type in typeof(GamePlay.GameController).Assembly.GetTypes().Concat(typeof(StandIn).Assembly.GetTypes()).Concat(typeof(Program).Assembly.GetTypes()))
            {
                // Open generic types are skipped because their static fields cannot be read or set
                // without type arguments.
                if (type.ContainsGenericParameters)
                    continue;
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Constants and readonly statics are left as they are.
                    if (field.IsLiteral || field.IsInitOnly)
                        continue;
                    // Static bools go back to false. Fields of the declaring type, interface-typed
                    // fields, and engine objects or arrays of them go back to null. Other statics,
                    // such as numbers and strings, keep their values.
                    if (field.FieldType == typeof(bool))
                        field.SetValue(null, false);
                    else if (field.FieldType == type || field.FieldType.IsInterface || typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)
                        || field.FieldType.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType.GetElementType()))
                        field.SetValue(null, null);
                }
            }
        }

        /// <summary>
        /// Runs frames of Step seconds each until the given time has passed.
        /// </summary>
        protected static void Frames(float seconds) => StandIn.Run(seconds, Step);

        protected static void Load(string scene)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            // One frame lets the loaded scene's objects wake.
            StandIn.Frame(Step);
        }

        /// <summary>
        /// Returns the T on the first active object with that name, or with any name when name is
        /// null, and null when there is none.
        /// </summary>
        protected static T Find<T>(string name = null) where T : Component =>
            StandIn.Objects.Where(go => go.activeInHierarchy && (name == null || go.name == name))
                .Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

        protected static void Click(string name) => Program.Click(name);

        protected static string TextOf(string name) => Find<Text>(name)?.text;

        protected static PlayerStateMachine Player => Find<PlayerStateMachine>();

        /// <summary>Runs frames until the condition holds, at most the given seconds; tells whether it holds.</summary>
        protected static bool RunUntil(Func<bool> condition, float seconds = 5f)
        {
            // The condition is checked again after the loop, so a condition that first holds on
            // the last frame still counts.
            for (float t = 0; t < seconds && !condition(); t += Step)
                StandIn.Frame(Step);
            return condition();
        }

        /// <summary>Launches a game from the main menu's launcher, as its buttons do, and runs until "Scenes/GamePlay" plays.</summary>
        protected static void Launch(GamePlay.GameMode mode, int storyId = 0)
        {
            Load(Scenes.MainMenu);
            var launcher = Find<GamePlayLauncher>();
            if (mode == GamePlay.GameMode.Story)
                launcher.StartLaunchingStoryMode(storyId);
            else if (mode == GamePlay.GameMode.Tutorial)
                launcher.StartLaunchingTutorialMode();
            else
            {
                // Modes other than Story and Tutorial set the launcher directly, using the current
                // character from CharacterProgress.
                launcher.GameMode = mode;
                launcher.PlayerPrototype = PlayerProgress.CharacterProgress.Instance.CurrentPlayerPrototype;
                launcher.StartLaunchingGamePlaySceneByBuildingNewSetting();
            }
            // Fails the test unless a GameController is active within ten seconds.
            Assert.True(RunUntil(() => Find<GamePlay.GameController>() != null, 10f));
        }

        /// <summary>What the game and the stand-ins print while the action runs.</summary>
        protected static string Capture(Action action)
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Output is redirected only while the action runs, and the finally block restores the
            // console even if the action throws.
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
