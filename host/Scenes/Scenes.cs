// The host's scene builders: on SceneManager.sceneLoaded, builds the objects of the scene that loads,
// as its scene file would hold them. A scene that no builder knows loads empty.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace GALDETRO.Host
{
    public static partial class Scenes
    {
        public const string Intro = "Scenes/Intro";
        public const string MainMenu = "Scenes/MainMenu";
        public const string GamePlayPreloader = "Scenes/GamePlayPreloader";
        public const string GamePlay = "Scenes/GamePlay";

        private static readonly Dictionary<string, Action<Scene>> builders = new Dictionary<string, Action<Scene>>();

        public static void Register()
        {
            builders[Intro] = BuildIntro;
            builders[MainMenu] = BuildMainMenu;
            builders[GamePlayPreloader] = BuildGamePlayPreloader;
            builders[GamePlay] = BuildGamePlay;
            Segments.Register(builders);
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (builders.TryGetValue(scene.name, out var build))
                {
                    build(scene);
                    Build.ActivateAll();
                }
            };
        }
    }
}
