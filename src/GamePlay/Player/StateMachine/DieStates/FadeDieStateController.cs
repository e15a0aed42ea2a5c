/*
 * Death state that freezes player movement and plays "Die 2" once at normal speed; the game ends
 * in the Stop state when that animation completes.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Player.StateMachine.DieStates
{
    public class FadeDieStateController : DieStateController
    {
        public override void OnActive()
        {
            SetMovementComponents();
            SetAnimation();
        }

        private void SetMovementComponents()
        {
            PlayerGravity.enabled = false;
            PlayerLinearMover.enabled = false;
        }

        private void SetAnimation()
        {
            // Ending is tied to the clip's completion callback, so the length of the clip sets
            // when the game ends.
            PlayerAnimationController.SetAnimation(
                "Die 2",
                false,
                1,
                () => EndGame(PlayerState.Stop)
            );
        }
    }
}
