using UnityEngine;
using GALDETRO.GamePlay.Powerup;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Controls mounting.
    /// </summary>
    public class MountStateController : PlayerStateController
    {
        /// <summary>
        /// Mounting position for player.
        /// This script lets player go down until the mounting point and waits until pet is summoned.
        /// </summary>
        [SerializeField]
        private Transform petMountingPoint;

        [SerializeField]
        private UnityEvent playerMountedEvent = new UnityEvent();

        /// <summary>
        /// Flag to check whether player reached mounting point during falling.
        /// </summary>
        private bool mountedFlag;

        public override void OnActive()
        {
            ResetFlippingState();

            SetNotMountedMovementComponents();
            SetNotMountedAnimation();

            mountedFlag = CheckMounted();
            if (mountedFlag)
            {
                SetMounted();
            }
        }

        private void Update()
        {
            if (mountedFlag)
            {
                CorrectPosition();
            }
            else
            {
                mountedFlag = CheckMounted();

                // Player reached mounting point
                if (mountedFlag)
                {
                    SetMounted();
                }
            }
        }

        /// <summary>
        /// Sets not mounted movement.
        /// Allows gravity and linear mover.
        /// </summary>
        private void SetNotMountedMovementComponents()
        {
            PlayerGravity.enabled = true;
            PlayerLinearMover.enabled = true;

            PlayerGravity.GravityVector.SetActiveY(true);
            PlayerLinearMover.Velocity.SetActiveY(true);
        }

        /// <summary>
        /// Sets not mounted animation.
        /// </summary>
        private void SetNotMountedAnimation()
        {
            PlayerAnimationController.SetAnimation("Down");
        }

        /// <summary>
        /// Sets mounted movement components.
        /// Disallows gravity and linear mover.
        /// </summary>
        private void SetMountedMovementComponents()
        {
            PlayerGravity.enabled = false;
            PlayerLinearMover.enabled = false;
        }

        /// <summary>
        /// Sets mounted animation.
        /// </summary>
        private void SetMountedAnimation()
        {
            PlayerAnimationController.SetAnimation("ED", true);
        }

        /// <summary>
        /// Checks whether player meets the petMountingPoint.
        /// </summary>
        /// <returns>True, if players position is lower or identical than mounting point' position</returns>
        private bool CheckMounted()
        {
            return PlayerGameObject.transform.position.y <= petMountingPoint.position.y;
        }

        private void ResetFlippingState()
        {
            SetPlayerFlippingState(false);
        }

        /// <summary>
        /// Corrects player's position to align to petMountingPoint.
        /// </summary>
		private void CorrectPosition()
		{
			Vector3 playerPos = petMountingPoint.position;

			// Keep player's z position
			playerPos.z = PlayerGameObject.transform.position.z;

			// Set to player
			PlayerGameObject.transform.position = playerPos;
		}

        private void SetMountedActionCamera()
		{
        }

        /// <summary>
        /// Sets player to mounted state.
        /// Sets mounted animation and movement components.
        /// </summary>
        private void SetMounted()
        {
            SetMountedAnimation();
            SetMountedMovementComponents();
            CorrectPosition();

            playerMountedEvent.Invoke();
        }

        /// <summary>
        /// Called when the bonus green mode from pet ends.
        /// </summary>
        public void OnFinishBonusScene()
        {
            SwitchState(PlayerState.DoubleJump);
        }
    }
}
