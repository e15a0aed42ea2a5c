using UnityEngine;

namespace GALDETRO.GamePlay.Player.StateMachine.DieStates
{
    /// <summary>
    /// Controls the state where player is hit by an annoying obstacle.
    /// </summary>
    public class FallDieStateController : DieStateController
    {
        /// <summary>
        /// How far the player needs to fall (after hitting an annoying obstacle) before game over.
        /// </summary>
        [SerializeField]
        private float fallingDistanceBeforeGameOver = 5f;

        /// <summary>
        /// Player's Y position when this controller turns active.
        /// </summary>
        private float startFallingY;

        public override void OnActive()
        {
            SetMovementComponents();
            SetAnimation();

            StartFallingCounter();
        }

        private void Update()
        {
            if (ReachedEndPoint())
            {
                EndGame(PlayerState.Stop);
            }
        }

        /// <summary>
        /// Returns true if player has fallen too far after hitting an annoying obstacle.
        /// </summary>
        private bool ReachedEndPoint()
        {
            return startFallingY - PlayerGameObject.transform.position.y >= fallingDistanceBeforeGameOver;
        }

        /// <summary>
        /// Measures falling distance.
        /// </summary>
        private void StartFallingCounter()
        {
            startFallingY = PlayerGameObject.transform.position.y;
        }

        private void SetMovementComponents()
        {
            PlayerGravity.enabled = true;
            PlayerLinearMover.enabled = true;

            PlayerGravity.GravityVector.SetActiveY(true);
            PlayerLinearMover.Velocity.SetActiveX(false);
            PlayerLinearMover.Velocity.SetActiveY(true);
        }

        private void SetAnimation()
        {
            PlayerAnimationController.SetAnimation("Down");
        }
    }
}
