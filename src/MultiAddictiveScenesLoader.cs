/*
 * Loads a list of scenes additively, one after another, in a coroutine. It shows an instantiated
 * loading screen and reports a combined progress value to which each scene adds its weight.
 * StartLoading creates the screen and resets progress. ContinueLoading loads more scenes while
 * keeping the screen and the accumulated progress, so it must come after StartLoading. The finish
 * callback runs after the last scene, and Finish destroys the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GALDETRO.UI;
using System;

namespace GALDETRO
{
    public class MultiAddictiveScenesLoader : MonoBehaviour
    {
        [SerializeField]
        private LoadingScreen loadingScreenPrototype;

        /// <summary>
        /// Created from the prototype by StartLoading and used by ContinueLoading, the progress
        /// reports and Finish.
        /// </summary>
        private LoadingScreen loadingScreen;

        /* ====== */
        /* States */
        /* ====== */

        private float totalProgress;
        /// <summary>
        /// True while a LoadScenes run is in progress, and set back to false when a run completes.
        /// </summary>
        private bool loadingFlag;

        /* ======= */
        /* Methods */
        /* ======= */

        public void StartLoading(
            string[] sceneNames, float[] progressWeights, Action finishCallback)
        {
            InitializeLoadingScreen();

            totalProgress = 0;
            StartCoroutine(LoadScenes(sceneNames, progressWeights, finishCallback));
        }

        public void ContinueLoading(
           string[] sceneNames, float[] progressWeights, Action finishCallback)
        {
            StartCoroutine(LoadScenes(sceneNames, progressWeights, finishCallback));
        }

        private System.Collections.IEnumerator LoadScenes(
            string[] sceneNames, float[] progressWeights, Action finishCallback)
        {
            // Only one load may run at a time; starting another while one is still loading throws.
            if (loadingFlag)
            {
                throw new Exception(
                    "MultiAddictiveScenesLoader.LoadScenes: " +
                    "call loading while another is in progress");
            }

            loadingFlag = true;

            // Each scene needs exactly one weight, matched by index.
            if (sceneNames.Length != progressWeights.Length)
            {
                throw new Exception(
                    "MultiAddictiveScenesLoader: SceneNames.Length != ProgressWeights.Length");
            }

            // Load Scenes Additively
            //
            for (int i = 0; i < sceneNames.Length; i++)
            {
                // Load the i'th scene

                AsyncOperation loadingOperation =
                    SceneManager.LoadSceneAsync(sceneNames[i], LoadSceneMode.Additive);

                while (loadingOperation.isDone == false)
                {
                    ///
                    /// Report current progress
                    ///
                    float progress = totalProgress + loadingOperation.progress * progressWeights[i];
                    // Example: with weights 0.5 and 0.5, the second scene at progress 0.4 reports
                    // 0.5 + 0.4 × 0.5 = 0.7. Nothing normalizes the weights, so they reach 1 at
                    // the end only if they sum to 1.
                    loadingScreen.OnAdvancing(progress);

                    // Waits one frame between reports while the scene is still loading.
                    yield return null;
                }

                // Scene sucessfully loaded
                totalProgress += progressWeights[i];
            }

            // The flag is cleared before the callback, so the callback can call ContinueLoading
            // without hitting the in-progress check.
            loadingFlag = false;

            if (finishCallback != null)
                finishCallback();
        }

        /// <summary>
        /// Destroys the loading screen.
        /// 
        /// </summary>
        public void Finish()
        {
            // Must follow StartLoading, since loadingScreen is only created there.
            Destroy(loadingScreen.gameObject);
        }

        private void InitializeLoadingScreen()
        {
            // A fresh copy of the prototype is made on every StartLoading.
            loadingScreen = Instantiate(loadingScreenPrototype);
            loadingScreen.Activate();
            loadingScreen.gameObject.SetActive(true);
        }
    }
}
