using UnityEngine;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.Player.StateMachine
{
    /// <summary>
    /// Controls player's flipping state.
    /// Player flip when changing gravity.
    /// </summary>
    public class FlipStateController : PlayerStateController
    {
        [Header("Sound")]
        [SerializeField]
        private AudioClip flipSoundEffect;

        /// <summary>
        /// Time manually set for camera to move up/down.
        /// </summary>
        [SerializeField] 
        private float cameraMovingTime = 0.2f;

        /// <summary>
        /// Delta value of camera's y position when changing to down state.
        /// </summary>
        [Header("Camera setting")]
        [SerializeField]
        private float downCameraPositionYDelta = 1f;

        /// <summary>
        /// Delta value of camera's y position when changing to up state.
        /// </summary>
        [SerializeField]
        private float upCameraPositionYDelta = -1f;

        [SerializeField] 
        private float flippingTimeScale = 1f;

        /// <summary>
        /// Target y position of players camera.
        /// </summary>
        private float targetCameraPositionY;

        /// <summary>
        /// Player's camera moving speed.
        /// </summary>
        private float cameraMovingSpeed;

        /// <summary>
        /// Flag to check whether player has done flipping animation.
        /// </summary>
        private bool finishedFlippingAnimation;

        public override void OnActive()
        {
            SoundManager.PlayEffect(flipSoundEffect);

			finishedFlippingAnimation = false;

            CalculateCameraMovementParameters();

            SetPlayerOnTrack();

            SetAnimation();
        }

        private void Update()
        {
            ActionCameraController.PositionY = Mathf.MoveTowards(
                ActionCameraController.PositionY,
                targetCameraPositionY,
                cameraMovingSpeed * Time.deltaTime);

            // Assumed moving speed is exact so camera will always move in fixed time
            if (ActionCameraController.PositionY == targetCameraPositionY)
            {
                // Wait for animation to finish
                if (finishedFlippingAnimation)
                {
                    SwitchState(PlayerState.Run);
                }
            }
        }

        private void SetAnimation()
        {
            PlayerAnimationController.SetAnimation("Flip", false, flippingTimeScale,
                () =>
                {
                    FlipPlayer();
                    finishedFlippingAnimation = true;
                });
        }

        /// <summary>
        /// Flips player model.
        /// Toggle flip state.
        /// </summary>
        private void FlipPlayer()
        {
            SetPlayerFlippingState(!PlayerInformation.Flipped);
        }

        public override void OnTappedDownButton()
        {
            // do nothing here
        }

        public override void OnTappedUpButton()
        {
            // do nothing here
        }

        /// <summary>
        /// Sets player's y pos so that player is on the ground.
        /// </summary>
        private void SetPlayerOnTrack()
        {
            Vector3 position = PlayerGameObject.transform.position;
            position.y = RoadLine.PositionY;
            PlayerGameObject.transform.position = position;
        }

        /// <summary>
        /// Calculates camera's target y pos and moving speed for moving camera up/down by manual timer.
        /// </summary>
        private void CalculateCameraMovementParameters()
        {
            targetCameraPositionY = ActionCameraController.PositionY +
                                    (PlayerInformation.Flipped ? upCameraPositionYDelta : downCameraPositionYDelta);

            cameraMovingSpeed = Mathf.Abs((targetCameraPositionY - ActionCameraController.PositionY) / cameraMovingTime);
        }
    }
}
