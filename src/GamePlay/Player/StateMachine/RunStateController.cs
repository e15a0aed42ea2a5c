/*
 * Keeps the player running along the road line. On activation it snaps the player to
 * RoadLine.PositionY, enables only horizontal velocity with vertical gravity turned off, and loops
 * the "Run" animation. When arriving from Fall it also plays the dust and landing sound effects.
 * The Up and Down taps choose between Jump and Flip based on the flipped flag. Each frame it
 * checks the road's safe distance to detect running off the track.
 */
using System.Collections.Generic;
using UnityEngine;
using GALDETRO.Animation;
using GALDETRO.GamePlay.Movement;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Controls player's running state.
    /// </summary>
    public class RunStateController : PlayerStateController
    {
        [Header("Animation parameters")]
        [SerializeField]
        private float runTimeScale = 1f;

        [Header("End game")]
        [SerializeField]
        [Tooltip("Switch to die when the RoadLine.SafeDistance reaches this")]
        private float criticalSafeDistance = -0.5f;

        [Header("Sound")]
        [SerializeField]
        private List<AudioClip> landingSoundEffects = new List<AudioClip>();
        /// <summary>
        /// This index persists across activations, so landings cycle through the clips in order.
        /// </summary>
        private int currentLandingSoundEffectIndex = 0;

        public override void OnActive()
        {
            // This snap happens before movement is set up, so a landing that overshot the road
            // line starts exactly on it.
            SetPlayerOnTrack();

            SetMovementComponents();
            SetAnimation();

            // Effects are only played when player is falling
            if (PreviousState == PlayerState.Fall)
            {
                DustController.SetDustForLanding();

                PlayLandingSoundEffect();
            }
        }

        public override void OnTappedDownButton()
        {
            // Down flips only an upright player, and a flipped player ignores it.
            if (!PlayerInformation.Flipped)
            {
                SwitchState(PlayerState.Flip);
            }
        }

        public override void OnTappedUpButton()
        {
            // Up undoes a flip. Only an upright player jumps.
            if (PlayerInformation.Flipped)
            {
                SwitchState(PlayerState.Flip);
            }
            else
            {
                SwitchState(PlayerState.Jump);
            }
        }

        private void Update()
        {
            // Dropping below criticalSafeDistance, for example -0.6 against the default -0.5,
            // marks the player dead and switches to Die through the fall die controller. The
            // machine then disables this controller, which stops further checks.
            if (RoadLine.SafeDistance < criticalSafeDistance)
            {
                SwitchToFallDieState();
            }
        }

        /// <summary>
        /// Plays landing sound effect.
        /// Once played effect, switches to next effect.
        /// </summary>
        private void PlayLandingSoundEffect()
        {
            // With no clips configured, the landing is silent.
            if (landingSoundEffects.Count == 0)
            {
                return;
            }

            // Play
            SoundManager.PlayEffect(landingSoundEffects[currentLandingSoundEffectIndex]);

            // Switch
            currentLandingSoundEffectIndex++;

            // Check out-of-range
            if (currentLandingSoundEffectIndex >= landingSoundEffects.Count)
            {
                // With three clips, the index cycles 0, 1, 2, 0.
                currentLandingSoundEffectIndex = 0;
            }
        }

        /// <summary>
        /// Switch to die state.
        /// </summary>
        private void SwitchToFallDieState()
        {
            SwitchToDieFallState();
        }

        /// <summary>
        /// Sets movement components.
        /// Set linear mover to run straight without gravity.
        /// </summary>
        private void SetMovementComponents()
        {
            // Vertical gravity and vertical velocity are turned off while running, so the height
            // stays where SetPlayerOnTrack put it.
            PlayerGravity.GravityVector.SetActiveY(false);
            PlayerLinearMover.enabled = true;
            PlayerLinearMover.Velocity.SetActiveX(true);
            PlayerLinearMover.Velocity.SetActiveY(false);
        }

        /// <summary>
        /// Sets player's y pos to where land is.
        /// </summary>
        private void SetPlayerOnTrack()
        {
            Vector3 position = PlayerGameObject.transform.position;
            position.y = RoadLine.PositionY;
            PlayerGameObject.transform.position = position;
        }

        /// <summary>
        /// Sets player's running animation.
        /// </summary>
        private void SetAnimation()
        {
            PlayerAnimationController.SetAnimation("Run", true, runTimeScale);
        }
    }
}
