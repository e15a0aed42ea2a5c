/*
 * Shows a one-shot dust effect for a jump or a landing. Both public methods go through SetDust,
 * which snaps the follower into place, shows dashObject and plays the named animation once at its
 * time scale. The animation's completion callback hides dashObject again.
 */
using GALDETRO.Animation;
using GALDETRO.GamePlay.Movement;
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    public class DustController : MonoBehaviour
    {
        private const string JumpingAnimationName = "Jump";
        private const string LandingAnimationName = "JumpDow";

        [SerializeField]
        private GameObject dashObject;

        [SerializeField]
        private ObjectFollowerSimple objectFollowerSimple;

        [SerializeField]
        private AnimationController animationController;

        [Space]
        [SerializeField]
        private float jumpingTimeScale = 1.0f;

        [SerializeField]
        private float landingTimeScale = 1.0f;

        public void SetDustForJumping()
        {
            SetDust(JumpingAnimationName, jumpingTimeScale);
        }

        public void SetDustForLanding()
        {
            SetDust(LandingAnimationName, landingTimeScale);
        }

        private void SetDust(string animationName, float timeScale)
        {
            // Positioned before SetActive so the object is already in place when it becomes
            // visible.
            objectFollowerSimple.CorrectNow();
            dashObject.SetActive(true);
            // Non-looping, so RemoveDust runs once the clip ends and hides the object until the
            // next jump or landing.
            animationController.SetAnimation(
                animationName,
                false,
                timeScale,
                RemoveDust
            );
        }

        private void RemoveDust()
        {
            dashObject.SetActive(false);
        }
    }
}
