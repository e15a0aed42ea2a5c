/*
 * Eases this GameObject toward the follower's effective target position, closing part of the
 * remaining gap each frame. Awake disables the component and throws when no target is set.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class ObjectFollowerSmoothDelay : ObjectFollower
    {
        #region Serialized members
        [SerializeField] private float smoothness = 5f;
        #endregion
        
        #region Lifecycle events
        void Awake()
        {
            if (TargetTransform == null)
            {
                enabled = false;
                throw new GaldetroException();
            }
        }
        
        #endregion

        private void FollowPosition()
        {
            var subjectPosition = transform.position;
            var targetPosition = this.GetEffectiveTargetPosition();

            // The fraction of the gap closed is deltaTime times smoothness, for example 0.02 * 5 =
            // 0.1 per frame. Lerp clamps t at 1, so a very long frame snaps straight onto the
            // target.
            transform.position = Vector3.Lerp(subjectPosition, targetPosition, Time.deltaTime * smoothness);
        }

        void Update()
        {
            this.FollowPosition();
        }


        
    }
}
