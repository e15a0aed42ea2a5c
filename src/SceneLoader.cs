/*
 * Loads a named scene asynchronously behind an instantiated loading screen, passing the screen a
 * progress value mapped into a configurable range. StartLoading creates the screen, then a
 * coroutine polls the load each frame until it is done and clears the loader's state. The two
 * Set...Flag methods must be called before StartLoading: they decide whether the scene activates
 * itself and whether the screen shows at once. During a load, ActivateLaunchingProcess and the
 * ShowLoadingScreen methods act on the running operation; when no load is running they do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using GALDETRO.UI;

namespace GALDETRO
{
    public class SceneLoader : MonoBehaviour
    {
        [SerializeField]
        private string sceneName;

        [SerializeField, Space]
        private LoadingScreen loadingScreenPrototype;

        /// <summary>
        /// progressFrom and progressTo bound the value passed to the loading screen.
        /// </summary>
        [Range(0, 1)]
        [SerializeField]
        private float progressTo = 1;

        [SerializeField, Range(0, 1)]
        private float progressFrom;

        private bool autoActivateSceneFlag = true;
        private bool autoShowLoadingScreenFlag = true;

        private bool loadingFlag;
        private AsyncOperation loadingOperation;
        private LoadingScreen loadingScreen;

        public string SceneName { get => sceneName; set => sceneName = value; }

        public void StartLoading()
        {
            // Only one load per loader runs at a time; the flag is cleared when the operation
            // finishes.
            if (loadingFlag)
            {
                throw new Exception("Attempt to load scene while another loding is in process.");
            }

            loadingFlag = true;
            InitializeLoadingScreen();
            StartCoroutine(LoadSceneAsync());
        }

        public void ActivateLaunchingProcess()
        {
            if (loadingFlag)
            {
                // Lets a load started with auto activation off finish; Unity holds such an
                // operation at 0.9 progress until this is set.
                loadingOperation.allowSceneActivation = true;
            }
        }

        public void ShowLoadingScreen()
        {
            if (loadingFlag)
            {
                loadingScreen.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Compares the raw operation progress, not the mapped value, against the limit.
        /// </summary>
        public void ShowLoadingScreenIfProgressLessThan(float maximumProgress)
        {
            if (loadingFlag && loadingOperation.progress < maximumProgress)
            {
                loadingScreen.gameObject.SetActive(true);
            }
        }

        public void SetAutoActivateSceneFlag(bool value)
        {
            autoActivateSceneFlag = value;
        }

        public void SetAutoShowLoadingScreenFlag(bool value)
        {
            autoShowLoadingScreenFlag = value;
        }

        private IEnumerator LoadSceneAsync()
        {
            loadingOperation = SceneManager.LoadSceneAsync(SceneName);
            // Read when the load begins, so SetAutoActivateSceneFlag has to be called before
            // StartLoading.
            loadingOperation.allowSceneActivation = autoActivateSceneFlag;

            float progressLength = Mathf.Abs(progressTo - progressFrom);

            // With activation held back, isDone stays false and this loop keeps running until
            // ActivateLaunchingProcess is called.
            while (!loadingOperation.isDone)
            {
                // Maps raw progress linearly: with progressFrom 0.2 and progressTo 1, raw 0.5
                // becomes 0.5 * 0.8 + 0.2 = 0.6.
                loadingScreen.OnAdvancing(loadingOperation.progress * progressLength + progressFrom);
                yield return null;
            }

            CleanUpAfterLaunching();
            yield return null;
        }

        private void InitializeLoadingScreen()
        {
            loadingScreen = Instantiate(loadingScreenPrototype);
            loadingScreen.Activate();
            // Activate runs even when the screen starts hidden; the flag only decides visibility,
            // and ShowLoadingScreen can reveal the screen later.
            loadingScreen.gameObject.SetActive(autoShowLoadingScreenFlag);
        }

        private void CleanUpAfterLaunching()
        {
            loadingFlag = false;
            loadingScreen = null;
            loadingOperation = null;
        }


    }
}
