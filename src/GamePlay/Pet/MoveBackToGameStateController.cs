/*
 * Moves the pet back down to gameplay height and hands control back to the game. OnActive plays a
 * one-shot swoop that then loops the fly animation. It also sets a vertical velocity that covers
 * the distance to targetPositionY in totalMovingTime, starts the clouds, schedules two chained
 * background changes and makes the camera follow on y. Each frame, Update checks whether the pet
 * has reached the target height, which raises backToGameEvent and advances the state, and stops
 * camera following once the camera is back at its starting height. Initialize must run before
 * OnActive, because OnActive uses the mover and the camera target that Initialize caches.
 */
using System.Collections;
using System.Collections.Generic;
using GALDETRO.GamePlay.Background;
using GALDETRO.GamePlay.Movement;
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Pet
{
    public class MoveBackToGameStateController : PetStateController
    {
        [SerializeField]
        private UnityEvent backToGameEvent = new UnityEvent();

        [SerializeField]
        private float targetPositionY = 2.0f;

        [SerializeField]
        [Space]
        private float totalMovingTime = 2.0f;

        [SerializeField]
        private float cloudMovingTime = 1.0f;

        [SerializeField]
        private float switchToWhiteBackgroundAfter = 1.0f;

        [SerializeField]
        private float switchToSkyBackgroundAfter = 0.5f;

        [SerializeField]
        [Space]
        private ActionCameraController actionCameraController;

        [SerializeField]
        private CloudController cloudController;

        [SerializeField]
        private MultipleBackgroundsController multipleBackgroundsController;

        [Header("Animation")]
        [SerializeField]
        private float flyAnimationTimeScale = 1.0f;

        [SerializeField]
        private float swoopingAnimationTimeScale = 1.0f;

        private LinearMover linearMover;
        /// <summary>
        /// Height at which camera following stops; it is the camera's initial height, so the view
        /// ends where it started.
        /// </summary>
        private float cameraTargetPostionY;

        private void CacheComponent()
        {
            linearMover = GetComponent<LinearMover>();
        }

        public override void Initialize()
        {
            CacheComponent();
            CalculateCameraTargetPostionY();
        }

        private void CalculateCameraTargetPostionY()
        {
            // Read once during Initialize; a later change to the camera's initial height is not
            // picked up here.
            cameraTargetPostionY = actionCameraController.InitialPositionY;
        }

        public override void OnActive()
        {
            SetAnimation();
            SetMovingSpeed();

            cloudController.StartMovingFromLowerRightToUpperLeft(cloudMovingTime);
            StartCoroutine(SwitchToWhiteBackground());

            actionCameraController.StartFollowingY();
        }

        private void SetAnimation()
        {
            // Swooping plays once (loop false), and its completion callback switches to the
            // looping Fly animation.
            PetAnimationController.SetAnimation(
                "Swooping",
                false,
                swoopingAnimationTimeScale,
                () => PetAnimationController.SetAnimation("Fly", true, flyAnimationTimeScale)
            );
        }
        

        private void Update()
        {
            UpdateNextState();
            UpdateActionCameraFollowingY();
        }

        private void UpdateActionCameraFollowingY()
        {
            if (!actionCameraController.FollowingY)
            {
                return;
            }

            // The camera descends with the pet, so reaching the target means being at or below the
            // initial height.
            if (actionCameraController.PositionY <= cameraTargetPostionY)
            {
                actionCameraController.StopFollowingY();
            }
        }

        private void UpdateNextState()
        {
            // The pet descends, hence the <= test; a pet already at or below the target triggers
            // on the first frame, and the event is raised before NextState runs.
            if (PetGameObject.transform.position.y <= targetPositionY)
            {
                backToGameEvent.Invoke();
                NextState();
            }
        }

        private IEnumerator SwitchToWhiteBackground()
        {
            yield return new WaitForSeconds(switchToWhiteBackgroundAfter);

            multipleBackgroundsController.ChangeToWhiteBackground();
            // Chained rather than started together, so the random background appears
            // switchToWhiteBackgroundAfter + switchToSkyBackgroundAfter after activation, which is
            // 1.5 s with the defaults.
            StartCoroutine(SwitchToNextRandomBackground());
        }

        private IEnumerator SwitchToNextRandomBackground()
        {
            yield return new WaitForSeconds(switchToSkyBackgroundAfter);

            multipleBackgroundsController.ChangeBackgroundToNextRandom();
        }

        private void SetMovingSpeed()
        {
            // Signed speed that covers the gap in totalMovingTime, which must be nonzero; for
            // example, from y = 8 to 2 over 2 s gives -3 units/s, so the pet moves downward.
            float movingSpeed = (targetPositionY - PetGameObject.transform.position.y) / totalMovingTime;
            linearMover.Velocity.SetOriginalY(movingSpeed);
        }
    }
}
