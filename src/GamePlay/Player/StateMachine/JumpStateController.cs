using UnityEngine;
using GALDETRO.Animation;
using GALDETRO.GamePlay.Movement;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Controls player's jumping state.
    /// </summary>
    public class JumpStateController : PlayerStateController
    {
        /// <summary>
        /// Anim time scale of double-jump state.
        /// </summary>
        [Header("Animation time scales")]
        [SerializeField]
        private float doubleJumpAnimationTimeScale = 1f;

        /// <summary>
        /// Anim time scale of jump state.
        /// </summary>
        [SerializeField]
        private float jumpAnimationTimeScale = 1f;

        /// <summary>
        /// Initial y vel of player's primitive vel when jumping. Value in Unity world units.
        /// </summary>
        [SerializeField]
        private float initialYSpeed = 10f;





        [Header("Constant speed X")] [SerializeField] private LinearMover linearMover;

        [SerializeField]
        private bool useConstantSpeedX = false;





        [Header("Sound")]
        [SerializeField]
        private AudioClip jumpSoundEffect;

        /// <summary>
        /// Flag to check player's previous x speed state.
        /// </summary>
        private bool savedPlayerLinearMoverActivationX;

        public override void Initialize()
        {
            linearMover.enabled = false;
        }

        public override void OnActive()
        {
            SoundManager.PlayEffect(jumpSoundEffect);

            SetMovementComponents();
            SetAnimation();

            if (ControlState == PlayerState.Jump)
            {
                DustController.SetDustForJumping();   
            }
        }

        public override void OnTappedDownButton()
        {
            SwitchState(PlayerState.Dive);
        }

        public override void OnTappedPowerupButton()
        {
            // do nothing
        }

        public override void OnTappedUpButton()
        {
            if (ControlState == PlayerState.Jump)
            {
                SwitchState(PlayerState.DoubleJump);
            }
        }

        public override void OnSwitchState(PlayerState targetState)
        {
            base.OnSwitchState(targetState);

            PlayerLinearMover.Velocity.SetActiveX(savedPlayerLinearMoverActivationX);
            linearMover.enabled = false;
        }

        private void Update()
        {
            if (PlayerLinearMover.Velocity.EffectiveVector.y <= 0)
            {
                SwitchState(PlayerState.Fall);
                return;
            }
        }

        /// <summary>
        /// Sets y pos of linear mover.
        /// Makes player do jumping.
        /// Enabled gravity so that player is affected by the downward force.
        /// </summary>
        private void SetMovementComponents()
        {
            PlayerGravity.enabled = true;
            PlayerLinearMover.enabled = true;

            PlayerLinearMover.Velocity.SetActiveY(true);
            PlayerGravity.GravityVector.SetActiveY(true);
            PlayerLinearMover.Velocity.SetOriginalY(initialYSpeed);

            SetConstantSpeedX();
        }

        /// <summary>
        /// Sets whether player is gliding over cracked ground.
        /// Sets flag values for controlling x speed.
        /// </summary>
        private void SetConstantSpeedX()
        {
            savedPlayerLinearMoverActivationX = PlayerLinearMover.Velocity.ActiveX;

            if (useConstantSpeedX)
            {
                linearMover.enabled = true;
                PlayerLinearMover.Velocity.SetActiveX(false);
            }
            else
            {
                linearMover.enabled = false;
            }
        }

        /// <summary>
        /// Sets jumping animation.
        /// </summary>
        private void SetAnimation()
        {
            if (ControlState == PlayerState.DoubleJump)
            {
                PlayerAnimationController.SetAnimation("Acrobatic Run", false, doubleJumpAnimationTimeScale);
            }
            else
            {
                PlayerAnimationController.SetAnimation("Jump", false, jumpAnimationTimeScale);
            }
        }
    }
}
