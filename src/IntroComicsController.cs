/*
 * Plays the intro comics on first launch or when showOnDemand is set, and otherwise moves straight
 * on. Skipping, or calling SaveShowedIntroAndMoveToNextScene, records a PlayerPrefs flag. Moving
 * on calls PlayBackground with a one-element clip array and looping off, then loads the main menu
 * if the tutorial was passed or launches tutorial mode if not.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GALDETRO.Sound;
using GALDETRO.PlayerProgress;
using GALDETRO.UI;

namespace GALDETRO
{
    public class IntroComicsController : MonoBehaviour
    {
        private const string ShowedIntroComicsKey = "ShowedIntroComics";

        /// <summary>
        /// Static, so it can be set before this scene loads. Start clears it when the comics are
        /// shown, so it applies to a single showing.
        /// </summary>
        public static bool showOnDemand = false;

        private const bool testMode = false;

        [SerializeField]
        private SceneLoader sceneLoader;
        [SerializeField]
        private GamePlayLauncher gamePlayLauncher;
        [SerializeField]
        private GameObject skipButton;
        [SerializeField]
        private AudioClip comicsBackgroundMusic;
        [SerializeField]
        private Animator animator;

        private bool loadingMainMenu;

        void Start()
        {
            // Only the existence of the key is checked, not its value.
            if (showOnDemand == false && ShowedIntroComics()) {
                MoveToNextScene();
            }            
            else {
                showOnDemand = false;
                SoundPlayer.Instance.PlayBackground(comicsBackgroundMusic, true);
            }

        }

        void LoadMainMenu()
        {
            // Guard so that repeated calls start loading the scene only once.
            if (loadingMainMenu)
                return;
            loadingMainMenu = true;

            sceneLoader.SceneName = "Scenes/MainMenu";
            sceneLoader.StartLoading();
        }

        public void SaveShowedIntroAndMoveToNextScene() {
            SaveShowedIntroComics();
            MoveToNextScene();
        }

        private void MoveToNextScene() {
            SoundPlayer.Instance.PlayBackground(new AudioClip[1], false);

            if (TutorialProgress.Instance.Passed)
                LoadMainMenu();
            else
                gamePlayLauncher.StartLaunchingTutorialMode();
        }

        bool ShowedIntroComics()
        {
            return PlayerPrefs.HasKey(ShowedIntroComicsKey);
        }

        void SaveShowedIntroComics()
        {
            PlayerPrefs.SetInt(ShowedIntroComicsKey, 1);
            PlayerPrefs.Save();
        }

        public void OnClickNext()
        {
            // Page turns are driven by the Animator's NextPage trigger.
            animator.SetTrigger("NextPage");
        }

        public void OnClickSkip()
        {
            SaveShowedIntroAndMoveToNextScene();
        }

    }
}
