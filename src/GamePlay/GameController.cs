/*
 * Runs a scene's game flow: pausing freezes scaled time through Time.timeScale and resuming sets
 * it back to 1, while ending saves progress, fires the end event and marks the state Over.
 * Restarting and returning to the main menu both resume a paused game first, so time is running
 * again before the scene changes. They then mark the state Stopped and leave the scene. A restart
 * loads the preloader scene directly, while the menu path tears down the road segment loader and
 * loads through the SceneLoader. Awake publishes the instance as Current for static access.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


namespace GALDETRO.GamePlay
{
    //<summary> Cope with game flow (pause, win, lose) in a scene 
    public class GameController : MonoBehaviour
    {
        [SerializeField] SceneLoader sceneLoader;
        [SerializeField] SaveGameProgress saveGameProgress;


        /// <summary> Events </summary> 
        [Header("Events")]
        [Space]
        [SerializeField] UnityEvent pauseGameEvent = new UnityEvent();
        [SerializeField] UnityEvent resumeGameEvent = new UnityEvent();
        [SerializeField] UnityEvent EndGameEvent = new UnityEvent();


        /// <summary>
        /// Set in Awake and not cleared here, so it holds whichever GameController woke last.
        /// </summary>
        private static GameController current = null;
        private GameState gameState;
        private bool hitFinishItem = false;



        #region Properties

        public GameState GameState { get => gameState; set => gameState = value; }
        public static GameController Current { get => current; private set => current = value; }
        public bool HitFinishItem { get => hitFinishItem; set => hitFinishItem = value; }

        #endregion



        /// <summary>
        /// Progress is saved before listeners run, and those listeners still see the previous state
        /// because Over is assigned last.
        /// </summary>
        public void EndGame()
        {
            saveGameProgress.Save();
            EndGameEvent.Invoke();
            GameState = GameState.Over;
        }



        public void PauseGame()
        {
            // A time scale of zero halts everything driven by scaled time, such as physics and
            // scaled deltaTime, until ResumeGame sets it back to 1.
            Time.timeScale = 0f;
            GameState = GameState.Paused;
            pauseGameEvent.Invoke();
        }

        public void ResumeGame()
        {
            Time.timeScale = 1f;
            resumeGameEvent.Invoke();
            GameState = GameState.Playing;
        }

        public void RestartGame()
        {
            // Time.timeScale is global and survives a scene load, so a paused game must be resumed
            // first or the next scene would start frozen.
            if (GameState == GameState.Paused)
            {
                ResumeGame();
            }

            StopGamePlay();
            SceneManager.LoadScene("Scenes/GamePlayPreloader");
        }

        public void GoToMainMenu()
        {
            if (GameState == GameState.Paused)
            {
                ResumeGame();
            }

            StopGamePlay();
            // The road segment loader's instance and its segments are destroyed explicitly before
            // the menu scene is loaded.
            CloneRoadSegment.CloneRoadSegmentLoader.Current.DestroyThisInstanceAndRoadSegments();
            LoadMainMenu();
        }

        private void LoadMainMenu()
        {
            sceneLoader.SceneName = "Scenes/MainMenu";
            sceneLoader.SetAutoShowLoadingScreenFlag(true);
            sceneLoader.SetAutoActivateSceneFlag(true);
            sceneLoader.StartLoading();
        }

        void Awake()
        {
            Current = this;
        }

        void StopGamePlay()
        {
            GameState = GameState.Stopped;
        }

        /// <summary>
        /// Same sequence as LoadMainMenu, but for any scene name passed in.
        /// </summary>
        void LoadSceneAsync(string sceneName)
        {
            sceneLoader.SceneName = sceneName;
            sceneLoader.SetAutoActivateSceneFlag(true);
            sceneLoader.SetAutoShowLoadingScreenFlag(true);
            sceneLoader.StartLoading();
        }
    }
}
