/*
 * Timed power-up that gives the player green-power and immortal time, and shows a defense circle.
 * On activation it plays a start sound, then repeats a looping clip until the power-up ends. On
 * expiry it triggers the green-power collision effect with a Water explosion and hides the circle.
 */
using UnityEngine;

using GALDETRO.GamePlay.Movement;

using GALDETRO.Sound;
using System.Collections;

namespace GALDETRO.GamePlay.Powerup
{
	public class ThunderStoneController : PowerupController
	{
		[SerializeField]
		private GameObject defenseCircle = null;


		[Header("Sound")]
		[SerializeField]
		private AudioClip activeEffectSound = null;
		[SerializeField]
		private AudioClip loopingEffectSound = null;


		protected override void OnActive()
		{
			StartCoroutine(PlaySound());

			SetPlayerInformation();
			defenseCircle.SetActive(true);
		}

		protected override void OnAddMoreTime()
		{
			SetPlayerInformation();
		}

		protected override void OnDeactive()
		{
			TriggerGreenPower();
			defenseCircle.SetActive(false);
		}

		private void TriggerGreenPower()
		{
			InteractiveItem.TriggerCollidingWithGreenPowerDefault(ExplosionKind.Water);
		}

		/// <summary>
		/// Replays the looping clip each time the elapsed time reaches the clip's length. Unscaled
		/// time keeps the repeat in step with real audio time whatever the time scale is. Once
		/// Active turns false, only the last started playback is stopped.
		/// </summary>
		private IEnumerator PlaySound()
		{
			if (activeEffectSound != null)
			{
				SoundManager.PlayEffect(activeEffectSound);

				yield return new WaitForSeconds(activeEffectSound.length);
			}

			if (loopingEffectSound != null)
			{
				float loopingTimeInterval = loopingEffectSound.length;

				float soundTimeCounter = 0.0f;

				SoundEffectHandler soundEffectHandler = null;

				while(Active)
				{
					if (soundTimeCounter == 0.0f)
					{
						soundEffectHandler = SoundManager.PlayEffect(loopingEffectSound);
					}

					soundTimeCounter += Time.unscaledDeltaTime;

					if (soundTimeCounter >= loopingTimeInterval)
					{
						soundTimeCounter = 0.0f;
					}

					yield return null;
				}

				if (soundEffectHandler != null)
				{
					soundEffectHandler.StopSoundEffect();
				}
			}
		}

		/// <summary>
		/// Passes the current TimeCounter, which after a renewal is already the new, longer
		/// duration.
		/// </summary>
		private void SetPlayerInformation()
		{
			var playerInformation = InteractiveItem.PlayerInformation;
			playerInformation.AddGreenPowerTime(TimeCounter);
			playerInformation.AddImmortalTime(TimeCounter);
		}
	}
}
