/*
 * Pooled projectile that moves horizontally faster than the player. It retires itself on hitting a
 * harmful item or on moving too far along x from the player. When a pool owns it, it is returned
 * to the pool, and otherwise it is destroyed.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.Pooling;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup.Water
{
	[RequireComponent(typeof(LinearMover))]
	public class WaterBulletController : RecyclableObject
	{
		private LinearMover linearMover = null;

		private bool exitFlag = false;

		[SerializeField]
		private float speedRelativeToPlayer = 10.0f;

		[SerializeField]
		private float exitDistance = 10.0f;


		private void Awake()
		{
			CacheComponents();
		}

		private void CacheComponents()
		{
			linearMover = GetComponent<LinearMover>();
		}

		private void Update()
		{
			if (exitFlag || OffRange())
			{
				Finish();
			}
		}

		/// <summary>
		/// The speed is relative to the player's current effective x speed. A player moving at 8
		/// with speedRelativeToPlayer 10 gives the bullet 18.
		/// </summary>
		public void StartFiring(Vector3 position)
		{
			transform.position = position;

			linearMover.Velocity.SetOriginalX(InteractiveItem.PlayerLinearMover.Velocity.EffectiveVector.x + speedRelativeToPlayer);
		}

		/// <summary>
		/// Only sets a flag, and the bullet is retired on the next Update.
		/// </summary>
		public void OnTriggerEnter2D(Collider2D collision)
		{
			if (IsHarmfulObject(collision.gameObject))
			{
				exitFlag = true;
			}
		}

		private bool IsHarmfulObject(GameObject checkingObject)
		{
			// The InteractiveItem may sit on the collider's object or any of its children.
			var interactiveItem = checkingObject.transform.GetComponentInChildren<InteractiveItem>();
			if (interactiveItem == null)
			{
				return false;
			}

			return interactiveItem.IsHarmful;
		}

		private bool OffRange()
		{
			return DistanceToPlayer() >= exitDistance;
		}

		/// <summary>
		/// Only horizontal distance counts, so a bullet retires once it is exitDistance ahead of or
		/// behind the player on x.
		/// </summary>
		private float DistanceToPlayer()
		{
			return Mathf.Abs(InteractiveItem.PlayerTransform.position.x - transform.position.x);
		}

		private void Finish()
		{
			if (Pool == null)
			{
				Destroy(gameObject);
				return;
			}

			Recycle();
		}

		private void Recycle()
		{
			// The flag is cleared before the bullet goes back to the pool, so a reused bullet does
			// not retire on its first frame.
			exitFlag = false;
			Pool.ReAddRecylableObject(this);
		}
	}
}
