using GALDETRO.Pooling;
using UnityEngine;
using GALDETRO.GamePlay.Player.StateMachine;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.GamePlay.Movement;

namespace GALDETRO.GamePlay.Powerup.Fire
{
	/// <summary>
	/// Shoot fire bullets for each interval.
	/// </summary>
	public class FireStoneController : PowerupController
	{
		/// <summary>
		/// Pool of fire bullet.
		/// </summary>
		[SerializeField]
		private SimplePool fireBulletPool;

		/// <summary>
		/// Interval between each firing.
		/// </summary>
		[SerializeField]
		private float firingTimeInterval = 0.1f;

		[SerializeField]
		private FiringPositionProvider firingPositionProvider;

		[SerializeField]
		private float minTargetDistance = 1.5f;

		[SerializeField]
		private float maxTargetDistance = 7.5f;
    
		[Space]
		[SerializeField]
		private GameObject surroundingFire;

		/// <summary>
		/// Time counter to manage firing interval.
		/// </summary>
		private float firingTimeCounter;

	    protected override void OnActive()
		{
			firingTimeCounter = 0;

			surroundingFire.SetActive(true);
		}

	    protected override void OnDeactive()
		{
            surroundingFire.SetActive(false);
		}

		private void Update()
		{
			if (firingTimeCounter == 0)
			{
				FireBullets();
			}

			UpdateFiringTimeCounter();
		}

		/// <summary>
		/// Fires bullets.
		/// </summary>
		private void FireBullets()
		{
            // Not available fire: simply return
            if (!fireBulletPool.Available)
			{
				return;
			}

            FireTarget target = FireTarget.GetInstanceInRangeRelativeToPlayer(minTargetDistance, maxTargetDistance);

            // Maybe null
            if (target != null)
            {
                // Get from pool
                FireBulletController bullet = fireBulletPool.TakeOne<FireBulletController>();

                // Use firing position controller to fetch for firing position
                Transform startPosition = firingPositionProvider.GetFiringTransform();
                bullet.StartFiring(startPosition, target);

                // Remove target instantly from the list
                target.RemoveFromList();
            }
		}

		/// <summary>
		/// Updates firing time counter.
		/// </summary>
		private void UpdateFiringTimeCounter()
		{
			// Update
			firingTimeCounter += Time.deltaTime;
      
			if (firingTimeCounter >= firingTimeInterval)
			{
				firingTimeCounter = 0;
			}
		}
	}
}
