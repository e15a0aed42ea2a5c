/*
 * Flies a pooled fire bullet from a start transform to a fire target over chasingDuration using
 * MoveBetween. On arrival it tells the target it was hit, then either deactivates itself and hands
 * itself back to its pool or, with no pool, destroys its own game object.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.Pooling;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup.Fire
{
	public class FireBulletController : RecyclableObject
	{
		[SerializeField]
		private MoveBetween moveBetween;

		/// <summary>
		/// Time consumed to chase target.
		/// </summary>
		[SerializeField]
		private float chasingDuration = 0.2f;

        public void StartFiring(Transform startPosition, FireTarget fireTarget)
        {
            moveBetween.StartTransform = startPosition;
            // The end point is the target's TargetPosition, which falls back to the target's own
            // transform when none is set.
            moveBetween.EndTransform = fireTarget.TargetPosition;

            // Start moving
            moveBetween.StartMoving(transform, chasingDuration, () =>
            {
                // The target is notified before the bullet is recycled.
                fireTarget.OnHitFireBullet();

                FinishFiring();
            });
        }

	    private void FinishFiring()
	    {
            // A bullet that did not come from a pool is destroyed rather than recycled.
            if (Pool == null)
            {
                Destroy(gameObject);
            }
            else
            {
                // The bullet is deactivated before it is re-added, so it is inactive whenever it
                // sits in the pool.
                RestoreAndSleep();
                Pool.ReAddRecylableObject(this);
            }
	    }

        private void Restore()
        {
        }

		private void RestoreAndSleep()
		{
            Restore();
			gameObject.SetActive(false);
		}
	}
}
