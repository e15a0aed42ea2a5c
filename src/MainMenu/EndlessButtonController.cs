/*
 * Launches endless-mode gameplay on click. It sets the launcher's mode and copies the player's
 * current character prototype and level into it. It then turns off automatic scene activation and
 * the automatic loading screen, starts building the gameplay scene and raises an event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.MainMenu
{
    public class EndlessButtonController : MonoBehaviour
    {
        [SerializeField]
        private GamePlayLauncher gamePlayLauncher;

        /* ============== */
        /* Event Handling */
        /* ============== */

        [Header("Event"), Space]
        [SerializeField]
        private UnityEvent LaunchGamePlayEvent = new UnityEvent();

        public void OnClick()
        {
            LaunchGamePlay();
        }

        private void LaunchGamePlay()
        {
            // Mode, character and flags are all set before
            // StartLaunchingGamePlaySceneByBuildingNewSetting so that the launch reads them.
            gamePlayLauncher.GameMode = GamePlay.GameMode.Endless;

            GetCurrentCharacter();
            SetLaunchingFlags();

            // Load gameplay
            gamePlayLauncher.StartLaunchingGamePlaySceneByBuildingNewSetting();

            // The event fires as soon as the launch call returns, not when the scene has finished
            // loading.
            LaunchGamePlayEvent.Invoke();
        }

        private void SetLaunchingFlags()
        {
            // Do not load next scene automatically
            gamePlayLauncher.SceneLoader.SetAutoActivateSceneFlag(false);
            gamePlayLauncher.SceneLoader.SetAutoShowLoadingScreenFlag(false);
        }

        private void GetCurrentCharacter()
        {
            // The prototype id is turned into a PlayerPrototype object, while the level is passed
            // on as a plain int.
            int characterPrototypeId = GALDETRO.PlayerProgress.CharacterProgress.Instance.CurrentPrototypeId;
            int characterLevel = GALDETRO.PlayerProgress.CharacterProgress.Instance.CurrentCharacterLevel;

            GALDETRO.GamePlay.Player.PlayerPrototype currentPlayerPrototype =
                GALDETRO.GamePlay.Player.PlayerPrototype.GetPlayerPrototypeById(characterPrototypeId);

            gamePlayLauncher.PlayerLevel = characterLevel;
            gamePlayLauncher.PlayerPrototype = currentPlayerPrototype;
        }
    }
}
