/*
 * Test harness that configures a GamePlayLauncher from integer inputs such as UI callbacks,
 * setting game mode, player prototype and level. Awake applies index 0 to all three.
 */
using UnityEngine;
using System.Collections.Generic;
using GALDETRO.UI;
using UnityEngine.UI;
using GALDETRO.GamePlay.Player;

namespace GALDETRO.DevTool
{
    public class GamePlayLauncherTest : MonoBehaviour
    {
        [SerializeField]
        private GamePlayLauncher gamePlayLauncher;

        [SerializeField]
        private List<PlayerPrototype> PlayerPrototypes = new List<PlayerPrototype>();

        void Awake()
        {
            SetGameMode(0);
            SetPlayerPrototype(0);
            SetPlayerLevel(0);
        }

        /// <summary>
        /// 0 maps to Endless, 1 to Tutorial and 7 to Test. Any other value selects Story with
        /// StoryId = gameMode − 2, so 2 gives story 0, 6 gives story 4, and a negative input gives
        /// a negative id.
        /// </summary>
        public void SetGameMode(int gameMode)
        {
            switch (gameMode)
            {
                case 0:
                    gamePlayLauncher.GameMode = GamePlay.GameMode.Endless;
                    break;

                case 1:
                    gamePlayLauncher.GameMode = GamePlay.GameMode.Tutorial;
                    break;

                case 7:
                    gamePlayLauncher.GameMode = GamePlay.GameMode.Test;
                    break;

                default:
                    gamePlayLauncher.GameMode = GamePlay.GameMode.Story;
                    gamePlayLauncher.StoryId = gameMode - 2;
                    break;
            }
        }

        public void SetPlayerPrototype(int prototypeId)
        {
            // prototypeId indexes the serialized list directly, so an out-of-range id throws.
            gamePlayLauncher.PlayerPrototype = PlayerPrototypes[prototypeId];
        }

        public void SetPlayerLevel(int level)
        {
            gamePlayLauncher.PlayerLevel = level;
        }

        /// <summary>
        /// Float overload, for example for a slider. The cast truncates toward zero, so 2.9 becomes
        /// level 2.
        /// </summary>
        public void SetPlayerLevel(float level)
        {
            SetPlayerLevel((int)level);
        }

    }
}
