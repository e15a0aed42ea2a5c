/*
 * Makes the renderer blink by toggling its enabled state every timeInterval seconds until
 * StopFlashing is called, then restores the state it had before flashing began. Starting again
 * while a loop runs stops that loop and restores the saved state first, so a mid-blink value is
 * never saved. WaitForSeconds uses scaled time, so the blinking halts while the time scale is
 * zero.
 */
using System.Collections;
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class Flashing : MonoBehaviour
    {
        bool savedRendererState;
        new Renderer renderer;
        bool flashingFlag = false;
        Coroutine flashing;

        [SerializeField] float timeInterval = 0.3f;



        /// <summary>
        /// The renderer is fetched lazily on first use and reused after that.
        /// </summary>
        void CacheComponents()
        {
            if (renderer == null)
            {
                renderer = GetComponent<Renderer>();
            }
        }

        #region Public Methods

        public void StartFlashing()
        {
            CacheComponents();

            // A loop still running stops and gives back the state it saved
            if (flashing != null)
            {
                StopCoroutine(flashing);
                renderer.enabled = savedRendererState;
            }

            // Save for recovering later
            savedRendererState = renderer.enabled;

            flashingFlag = true;
            flashing = StartCoroutine(Flash());
        }

        public void StopFlashing()
        {
            // The loop notices the flag only after its current wait, so the restore can come up to
            // timeInterval later.
            flashingFlag = false;
        }

        #endregion

        #region Background Methods

        IEnumerator Flash()
        {
            while (flashingFlag)
            {
                renderer.enabled = !renderer.enabled;
                yield return new WaitForSeconds(timeInterval);
            }

            renderer.enabled = savedRendererState;
            // Cleared so that a later StartFlashing does not stop or restore from a loop that has
            // already finished.
            flashing = null;
            yield return null;
        }

        #endregion
    }
}
