/*
 * Moves this GameObject toward the follower's effective target position by at most Speed times
 * deltaTime per frame, so it trails a fast target instead of snapping to it. Awake disables the
 * component and throws when no target transform is set.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class ObjectFollowerLinearDelay : ObjectFollower
    {
        private void Awake()
        {
            if (TargetTransform == null)
            {
                enabled = false;
                throw new GaldetroException();
            }
        }
        
        private void FollowPosition()
        {
            var subjectPosition = transform.position;
            var targetPosition = this.GetEffectiveTargetPosition();

            transform.position = Vector3.MoveTowards(subjectPosition, targetPosition, Speed * Time.deltaTime);
        }

        void Update()
        {
            this.FollowPosition();
        }

    }
}
