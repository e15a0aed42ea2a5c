/*
 * Places an orthographic camera by the gap between its bottom edge and the road line's y position,
 * and switches vertical following on the camera's follower on and off. The bottom edge is
 * position.y − orthographicSize. The gap is therefore y − size − roadY, and converting a gap back
 * to a position adds those terms again. Awake moves the camera to the initial gap and then caches
 * the follower, which only the following members use.
 */
using GALDETRO.GamePlay.RoadLine;
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    [RequireComponent(typeof(Camera))]
    public class ActionCameraController : MonoBehaviour
    {
        [SerializeField] Camera camera;
        [SerializeField] RoadLineController roadLine;



        [Space]
        [SerializeField] float initialBottomToRoadLine;
        ObjectFollower objectFollower;

        #region Properties

        public float InitialBottomToRoadLine { get => initialBottomToRoadLine; private set => initialBottomToRoadLine = value; }
        /// <summary>
        /// For example, with the road line at y = −2, a gap of 1 and an orthographic size of 5, the
        /// camera is placed at y = 4.
        /// </summary>
        public float InitialPositionY => BottomToRoadLineToPositionY(InitialBottomToRoadLine);
        public float PositionY { get => camera.transform.position.y; set => SetCameraPositionY(value); }
        public float BottomToRoadLine { get => CurrentBottomToRoadLine(); set => SetCameraBottomToRoadLine(value); }
        public bool FollowingY => objectFollower.FollowPositonY;

        #endregion



        private void Awake()
        {
            // Setting the gap needs only the camera and the road line, so it works before the
            // follower is cached.
            BottomToRoadLine = InitialBottomToRoadLine;
            CacheComponents();
        }

        void CacheComponents()
        {
            // The follower is looked up as ObjectFollowerSimple on the camera. FollowingY and the
            // start and stop methods need it to be found.
            objectFollower = camera.GetComponent<ObjectFollowerSimple>();
        }

        void SetCameraPositionY(float y)
        {
            Vector3 temp = camera.transform.position;
            temp.y = y;
            camera.transform.position = temp;
        }

        void SetCameraBottomToRoadLine(float bottomToRoadLine)
        {
            SetCameraPositionY(BottomToRoadLineToPositionY(bottomToRoadLine));
        }

        float CurrentBottomToRoadLine()
        {
            return camera.transform.position.y - camera.orthographicSize - roadLine.PositionY;
        }

        /// <summary>
        /// Used in the editor to record the camera's current gap as the initial value.
        /// </summary>
        [ContextMenu("Cal. initialDistanceToRoadLine")]
        void CalculateInitialDistanceToRoadLine()
        {
            InitialBottomToRoadLine = CurrentBottomToRoadLine();
        }

        [ContextMenu("Sync. Camera to Initial")]
        void SyncCameraToInitial()
        {
            BottomToRoadLine = InitialBottomToRoadLine;
        }

        public float BottomToRoadLineToPositionY(float distance)
        {
            return roadLine.PositionY + distance + camera.orthographicSize;
        }

        /// <summary>
        /// The vertical correction is recomputed from the current offset, so switching following on
        /// keeps the camera where it is instead of jumping. The x and z corrections are left
        /// unchanged.
        /// </summary>
        public void StartFollowingY()
        {
            Vector3 tempPositionCorrection = objectFollower.PositionCorrection;
            tempPositionCorrection.y = objectFollower.CalculateCurrentPositionCorrection().y;
            objectFollower.PositionCorrection = tempPositionCorrection;

            objectFollower.FollowPositonY = true;
        }

        public void StopFollowingY()
        {
            objectFollower.FollowPositonY = false;
        }
    }
}
