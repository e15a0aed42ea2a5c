/*
 * A follower that curves toward its target. Each frame it adds a fixed random drift vector to its
 * position and then moves up to Speed × deltaTime toward the effective target. When it arrives it
 * fires reachedTargetEvent and disables itself, which stops Update. A new drift is chosen on every
 * enable, so each run takes a fresh curve.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Movement
{
    public class ObjectFollowerCurvyPath : ObjectFollower
    {
        Vector3 disturbVector;



        [Header("Curvy path")]
        [SerializeField] float angleMin = 10;
        [SerializeField] float angleMax = 10;
        [SerializeField] float magnitude = 15;



        [Header("Events")]
        [SerializeField] UnityEvent reachedTargetEvent = new UnityEvent();



        public void OnEnable()
        {
            // The base class must be called so the optional correction capture on enable still
            // happens.
            base.OnEnable();
            disturbVector = GetDisturbVector();
        }

        private void Update()
        {
            Vector3 currentPosition = transform.position;
            Vector3 targetPosition = GetEffectiveTargetPosition();

            // The drift is added before the pull toward the target, so the path bends toward the
            // drift direction first. Arriving needs Speed to exceed the drift magnitude, because
            // each frame's drift has to be undone by the step toward the target.
            currentPosition += disturbVector * Time.deltaTime;
            currentPosition = Vector3.MoveTowards(currentPosition, targetPosition, Speed * Time.deltaTime);

            transform.position = currentPosition;

            if (IsAtTarget())
            {
                FinishFollowing();
            }
        }

        void FinishFollowing()
        {
            reachedTargetEvent.Invoke();
            this.enabled = false;
        }

        Vector3 GetDisturbVector()
        {
            // Random.Range with floats includes both ends. With the defaults (both angles 10°,
            // magnitude 15) the drift is always about (14.77, 2.60, 0).
            float randomAngle = UnityEngine.Random.Range(angleMin, angleMax) * Mathf.Deg2Rad;

            Vector3 result = new Vector3
            {
                x = magnitude * Mathf.Cos(randomAngle),
                y = magnitude * Mathf.Sin(randomAngle),
                z = 0f
            };

            // Zeroing the drift on axes that are not followed keeps those axes still, matching the
            // effective target position.
            if (!FollowPositonX)
            {
                result.x = 0f;
            }

            if (!FollowPositonY)
            {
                result.y = 0f;
            }

            if (!FollowPositonZ)
            {
                result.z = 0f;
            }

            return result;
        }
    }
}
