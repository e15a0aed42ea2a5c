/*
 * Wind power-up that grants green-power, immortal and magnetic time, adds a forward speed boost to
 * the player, and zooms the camera in. On expiry it removes the boost, triggers the green-power
 * effect with a Water explosion, and zooms back out. Sound handling matches the other stone
 * controllers: one start clip, then a repeating loop while Active.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.Sound;
using System.Collections;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	public class WindStoneController : PowerupController
	{
		[SerializeField]
		private CameraZoom cameraZoom = null;

		[SerializeField]
		[Header("Sound")]
		private AudioClip activeEffectSound = null;
		[SerializeField]
		private AudioClip loopingEffectSound = null;


		/// <summary>
		/// Created once and reused, so RemoveLinearBoost receives the same instance that
		/// AddLinearBoost registered.
		/// </summary>
		private LinearBoost linearBoost = null;

		[SerializeField]
		private float boostSpeedX = 20.0f;

		protected override void OnActive()
		{
			StartCoroutine(PlaySound());

			SetPlayerInformation();
			AddBoost();
			cameraZoom.StartZoomingIn();
		}

		/// <summary>
		/// A renewal refreshes the player timers but adds no second boost and no new zoom.
		/// </summary>
		protected override void OnAddMoreTime()
		{
			SetPlayerInformation();
		}

		protected override void OnDeactive()
		{
			RemoveBoost();
			InteractiveItem.TriggerCollidingWithGreenPowerDefault(ExplosionKind.Water);
			cameraZoom.StartZoomingOut();
		}

		/// <summary>
		/// The looping clip restarts whenever the unscaled elapsed time reaches its length. Only
		/// the most recent playback handle is stopped when Active becomes false.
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

				while (Active)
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
		/// TimeCounter holds the full new duration at both activation and renewal, and all three
		/// timers get the same value.
		/// </summary>
		private void SetPlayerInformation()
		{
			var playerInformation = InteractiveItem.PlayerInformation;
			playerInformation.AddGreenPowerTime(TimeCounter);
			playerInformation.AddImmortalTime(TimeCounter);
			playerInformation.AddMagneticTime(TimeCounter);
		}

		private void AddBoost()
		{
			if (linearBoost == null)
			{
				// The boost only changes the x speed, by boostSpeedX (20 by default).
				linearBoost = new LinearBoost(new Vector3(boostSpeedX, 0.0f, 0.0f));
			}

			InteractiveItem.PlayerLinearMover.AddLinearBoost(linearBoost);
		}

		private void RemoveBoost()
		{
			InteractiveItem.PlayerLinearMover.RemoveLinearBoost(linearBoost);
		}
	}
}
