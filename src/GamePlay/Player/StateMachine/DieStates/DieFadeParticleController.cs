/*
 * Death state that plays a sound, stops gravity and linear movement, replaces the animated player
 * model with a particle object, and after endGameDelayTime ends the game in the Stop state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.Player.StateMachine.DieStates
{
    public class DieFadeParticleController : DieStateController
    {
        [SerializeField]
        private GameObject dieParticleSystem;
        [SerializeField]
        private GameObject playerAnimationModule;

        [SerializeField]
        [Header("Sound")]
        private AudioClip dieFadeSoundEffect;

        [SerializeField]
        [Space]
        private float endGameDelayTime = 2.0f;

        public override void OnActive()
        {
            SoundManager.PlayEffect(dieFadeSoundEffect);
            SetMovementComponents();

            dieParticleSystem.SetActive(true);
            playerAnimationModule.SetActive(false);

            // The delay runs as a coroutine on this component, so the game ends only if the
            // component is still active when the wait finishes.
            StartCoroutine(WaitThenEndGame());
        }

        private void SetMovementComponents()
        {
            // Both are disabled so the body stays where it died while the particles play.
            PlayerGravity.enabled = false;
            PlayerLinearMover.enabled = false;
        }

        private IEnumerator WaitThenEndGame()
        {
            yield return new WaitForSeconds(endGameDelayTime);
            EndGame(PlayerState.Stop);
        }
    }
}
