using UnityEngine;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Controls player's dive state.
    /// </summary>
    public class DiveStateController : PlayerStateController
    {
        /// <summary>
        /// The Y speed of player during dive.
        /// This param also impacts to the transition between jump and dive.
        /// </summary>
        [SerializeField]
        private float diveSpeed = -15f;

        [SerializeField]
        private AudioClip diveEffectSound;

        /// <summary>
        /// Y velocity of player when player leaves the ground in jumping state.
        /// </summary>
        private float savedYSpeed;

        public override void Initialize()
        {
        }

        public override void OnActive()
        {
            SoundManager.PlayEffect(diveEffectSound);

            SetMovementComponents();
        }

        public override void OnTappedDownButton()
        {
            // Already in dive state
        }

        public override void OnTappedPowerupButton()
        {
            // do nothing
        }

        public override void OnTappedUpButton()
        {
            // do nothing
        }

        /// <summary>
        /// Sets players primitive velocity to a given speed.
        /// </summary>
        private void SetMovementComponents()
        {
            PlayerGravity.GravityVector.SetActiveY(false);
            PlayerLinearMover.enabled = true;
            PlayerLinearMover.Velocity.SetActiveY(true);
            SaveYSpeed();
            PlayerLinearMover.Velocity.SetOriginalY(diveSpeed);
        }

        /// <summary>
        /// Saves Y speed of players primitive velocity before going to dive direction.
        /// </summary>
        private void SaveYSpeed()
        {
            savedYSpeed = PlayerLinearMover.Velocity.OriginalVector.y;
        }

        /// <summary>
        /// Restores Y speed of players primitive velocity to saved value.
        /// </summary>
        private void RestoreYSpeed()
        {
            PlayerLinearMover.Velocity.SetOriginalY(savedYSpeed);
        }

        private void Update()
        {
            if (RoadLine != null)
            {
                if (PlayerGameObject.transform.position.y <= RoadLine.PositionY)
                {
                    RestoreYSpeed();
                    SwitchState(PlayerState.Flip);
                    return;
                }
            }
        }
    }
}
