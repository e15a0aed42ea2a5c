/*
 * Carries the pet upward to the height of coinsDashTransform for the bonus scene. OnActive fixes
 * the target height, sets a vertical speed that reaches it in totalMovingTime, starts the clouds
 * and chains a white background and then a sky background. Each frame the camera starts following
 * once the pet is level with or above it. When the pet reaches the target, NextState runs, and its
 * override raises movedToBonusScene after the base handling.
 */
using System.Collections;
using System.Collections.Generic;
using GALDETRO.GamePlay.Background;
using GALDETRO.GamePlay.Movement;
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Pet
{
    public class MoveToBonusSceneStateController : PetStateController
    {
        [SerializeField]
        [Space]
        private UnityEvent movedToBonusScene = new UnityEvent();

        [SerializeField]
        private Transform coinsDashTransform;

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

        private LinearMover linearMover;

        /// <summary>
        /// The default is replaced in OnActive by the height of coinsDashTransform.
        /// </summary>
        private float targetPositionY = 3.0f;

        private void CacheComponent()
        {
            linearMover = GetComponent<LinearMover>();
        }

        private void Update()
        {
            UpdateActionCameraFollowingY();
            UpdateNextState();
        }

        private void UpdateNextState()
        {
            // The pet rises, hence >=; a pet already at or above the target advances on the first
            // frame.
            if (PetGameObject.transform.position.y >= targetPositionY)
            {
                NextState();
            }
        }

        private void UpdateActionCameraFollowingY()
        {
            // This method only ever starts following; it never stops it.
            if (actionCameraController.FollowingY)
            {
                return;
            }

            // Following begins only once the pet has caught up with the camera's y, so the camera
            // stays put while the pet is still below it.
            if (actionCameraController.PositionY <= PetGameObject.transform.position.y)
            {
                actionCameraController.StartFollowingY();
            }
        }

        public override void OnActive()
        {
            // Sampled at activation; if coinsDashTransform moves afterwards, the target for this
            // run does not change.
            targetPositionY = coinsDashTransform.position.y;
            SetMovingSpeed();
            cloudController.StartMovingFromUpperRightToLowerLeft(cloudMovingTime);
            StartCoroutine(SwitchToWhiteBackground());
        }

        private IEnumerator SwitchToWhiteBackground()
        {
            yield return new WaitForSeconds(switchToWhiteBackgroundAfter);

            multipleBackgroundsController.ChangeToWhiteBackground();
            StartCoroutine(SwitchToSkyBackground());
        }

        private IEnumerator SwitchToSkyBackground()
        {
            yield return new WaitForSeconds(switchToSkyBackgroundAfter);

            multipleBackgroundsController.ChangeToSkyBackground();
        }

        private void SetMovingSpeed()
        {
            // For example, from y = -1 to 5 over 2 s gives +3 units/s, so the pet moves upward.
            float movingSpeed = (targetPositionY - PetGameObject.transform.position.y) / totalMovingTime;
            linearMover.Velocity.SetOriginalY(movingSpeed);
        }

        public override void Initialize()
        {
            CacheComponent();
        }

        public override void OnNextState()
        {
            // The base transition runs first, then listeners are told the pet reached the bonus
            // scene.
            base.OnNextState();
            movedToBonusScene.Invoke();
        }
    }
}
