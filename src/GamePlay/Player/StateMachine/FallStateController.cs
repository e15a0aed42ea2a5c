/*
 * Manages the airborne fall until the player lands on the road line. On activation it turns on
 * gravity and vertical velocity, plays a non-looping "Down" animation, and allows one double jump
 * only if the fall came straight from Jump. Each frame it checks the player's height against
 * RoadLine.PositionY and switches to Run on contact. The Down button always leads to Dive.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Controls player's falling state.
    /// </summary>
    public class FallStateController : PlayerStateController
    {
        /// <summary>
        /// True only when this fall was entered from Jump. A fall from any other state, such as
        /// DoubleJump, cannot chain another jump.
        /// </summary>
        private bool canDoubleJump;

        [SerializeField]
        private float fallAnimationTimeScale = 1f;

        public override void Initialize()
        {
            // Only a warning is logged here; Update skips the landing check while RoadLine is
            // null, so the player keeps falling.
            if (RoadLine == null)
            {
                Debug.LogWarning("RoadLine null");
            }
        }

        public override void OnActive()
        {
            SetMovementComponents();
            SetAnimation();

            // PreviousState is assigned by the machine before OnActive runs, so it already holds
            // the state being left.
            canDoubleJump = PreviousState == PlayerState.Jump;
        }

        /// <summary>
        /// Sets gravity vector for being affected by Gravity, so that player falls.
        /// </summary>
        private void SetMovementComponents()
        {
            PlayerGravity.enabled = true;
            PlayerLinearMover.enabled = true;

            PlayerGravity.GravityVector.SetActiveY(true);
            PlayerLinearMover.Velocity.SetActiveY(true);
        }

        public override void OnTappedDownButton()
        {
            SwitchState(PlayerState.Dive);
        }

        public override void OnTappedUpButton()
        {
            if (canDoubleJump)
            {
                SwitchState(PlayerState.DoubleJump);
            }
        }

        private void Update()
        {
            if (RoadLine != null)
            {
                // Landing counts once the player is at or below the road height. Run then snaps
                // the player to the line and plays the landing effects, because PreviousState is
                // Fall.
                if (PlayerGameObject.transform.position.y <= RoadLine.PositionY)
                {
                    SwitchState(PlayerState.Run);
                    return;
                }
            }
        }

        private void SetAnimation()
        {
            PlayerAnimationController.SetAnimation("Down", false, fallAnimationTimeScale);
        }
    }
}
