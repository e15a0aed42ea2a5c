/*
 * Water power-up that shows a bow and a set of firing points while active. It fires pooled
 * WaterBulletController bullets from a random firing point at a fixed interval. Update runs only
 * while the base class keeps the component enabled, which is only between activation and expiry.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.Pooling;
using GALDETRO.Sound;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup.Water
{
	public class WaterStoneController : PowerupController
	{
		[SerializeField]
		[Space]
		private SimplePool bulletPool = null;

		[SerializeField]
		private GameObject magicBow = null;

		[Space]
		[SerializeField]
		private FiringPositionProvider firingPositionProvider = null;

		[Header("Sound")]
		[SerializeField]
		private AudioClip activeSoundEffect = null;

		[SerializeField]
		[Space]
		private float firingTimeInterval = 0.1f;

		private float firingTimeCounter = 0.0f;

		protected override void OnActive()
		{
			if (activeSoundEffect != null)
			{
				SoundManager.PlayEffect(activeSoundEffect);
			}


			// Resetting to zero makes the first bullet fire on the first Update after activation.
			firingTimeCounter = 0.0f;
			magicBow.SetActive(true);
			firingPositionProvider.gameObject.SetActive(true);
		}

		protected override void OnDeactive()
		{
			magicBow.SetActive(false);
			firingPositionProvider.gameObject.SetActive(false);
		}

		/// <summary>
		/// Fires only when the counter is exactly zero, which happens on the first frame and on the
		/// frame after each reset. With a 0.1 s interval and 0.016 s frames, the counter resets
		/// after 7 frames (0.112 s), so a bullet leaves about every 7 frames.
		/// </summary>
		private void Update()
		{
			if (firingTimeCounter == 0.0f)
			{
				FireBullet();
			}

			UpdateFiringTimeCounter();
		}

		private void UpdateFiringTimeCounter()
		{
			firingTimeCounter += Time.deltaTime;

			if (firingTimeCounter >= firingTimeInterval)
			{
				firingTimeCounter = 0.0f;
			}
		}

		private void FireBullet()
		{
			// When the pool has no free bullet, this shot is skipped rather than queued.
			if (!bulletPool.Available)
			{
				return;
			}

			var bullet = bulletPool.TakeOne<WaterBulletController>();

			bullet.StartFiring(firingPositionProvider.GetFiringPosition());
		}
	}
}
