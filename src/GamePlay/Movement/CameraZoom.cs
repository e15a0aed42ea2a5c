/*
 * Zooms a camera in by moving it deltaZoomInPosition and changing its orthographic size by
 * deltaZoomInOrthographicSize over duration seconds, and zooms out by reversing both. The state
 * field is 0 when zoomed out and 1 when zoomed in. Each start method runs only from its matching
 * state and only while no zoom is running, so zooms can neither stack nor repeat. Per-second rates
 * are computed once and applied frame by frame in a coroutine.
 */
using System.Collections;
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class CameraZoom : MonoBehaviour
    {
        [SerializeField] Camera targetCamera;
        [SerializeField] float deltaZoomInOrthographicSize;
        [SerializeField] Vector3 deltaZoomInPosition;
        [SerializeField] float duration;

        bool zoomingFlag = false;



        #region Private variables

        Vector3 deltaPositionPerSecond;
        float deltaOrthographicSizePerSecond;
        /// <summary>
        /// 0 means zoomed out and 1 means zoomed in; it changes when a zoom starts, not when it
        /// finishes.
        /// </summary>
        int state = 0;

        #endregion



        #region Public methods

        public void StartZoomingIn()
        {
            if (zoomingFlag || state != 0)
            {
                return;
            }

            // Duration must be above zero. For example, a size change of −2 over 0.5 s gives a
            // rate of −4 per second.
            deltaPositionPerSecond = deltaZoomInPosition / duration;
            deltaOrthographicSizePerSecond = deltaZoomInOrthographicSize / duration;

            state++;
            StartCoroutine(Zoom());
        }

        public void StartZoomingOut()
        {
            if (zoomingFlag || state != 1)
            {
                return;
            }

            deltaPositionPerSecond = -deltaZoomInPosition / duration;
            deltaOrthographicSizePerSecond = -deltaZoomInOrthographicSize / duration;

            state--;
            StartCoroutine(Zoom());
        }

        #endregion

        #region Private methods

        IEnumerator Zoom()
        {
            zoomingFlag = true;

            float timeCounter = 0;
            while (timeCounter < duration)
            {
                // The last step is cut to the time left, so a zoom in and out cancel
                float deltaTime = Mathf.Min(Time.deltaTime, duration - timeCounter);
                UpdatePosition(deltaTime);
                UpdateOrthographicSize(deltaTime);

                timeCounter += deltaTime;
                yield return null;
            }

            zoomingFlag = false;

            yield return null;
        }



        void UpdatePosition(float deltaTime)
        {
            // Transform.Translate defaults to the camera's own local axes, so the offset follows
            // the camera's rotation.
            targetCamera.transform.Translate(deltaPositionPerSecond * deltaTime);
        }

        void UpdateOrthographicSize(float deltaTime)
        {
            targetCamera.orthographicSize += deltaOrthographicSizePerSecond * deltaTime;
        }

        #endregion


    }
}
