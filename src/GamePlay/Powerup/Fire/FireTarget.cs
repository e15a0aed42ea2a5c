using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup.Fire
{
    public class FireTarget : MonoBehaviour
    {
		/// <summary>
		/// Game object's transform that fire bullet actually targets.
		/// </summary>
		[SerializeField]
		private Transform targetPosition;

		/// <summary>
		/// This instance is used to give effect when fire bullet collides with it.
		/// </summary>
		private InteractiveItem interactiveItem;

		/// <summary>
		/// List of instances of this fire target.
		/// </summary>
		private static List<FireTarget> instances = new List<FireTarget>();
		private static List<FireTarget> Instances
		{
			get { return instances; }
			set { instances = value; }
		}

		public Transform TargetPosition
		{
			get
			{
				if (targetPosition == null)
				{
					return transform;
				}
				else
				{
					return targetPosition;
				}
			}
		}

		private void Awake()
		{
			Instances.Add(this);

			CacheComponents();
		}

		/// <summary>
		/// Caches component value to class local variable for optimization.
		/// </summary>
		private void CacheComponents()
		{
			// Saves into local variable for optimization, otherwise gets component for every frame at collision.
			interactiveItem = GetComponent<InteractiveItem>();
		}

        public void OnDestroy()
		{
			Instances.Remove(this);
		}

        /// <summary>
        /// Removes a fire target from the static list so that
        /// it is not counted as an instance for fire bullets.
        /// </summary>
		public void RemoveFromList()
		{
            // Remove
            Instances.Remove(this);            
		}

		/// <summary>
		/// Called when fire bullet collides with this fire target.
		/// </summary>
		public void OnHitFireBullet()
		{
			if (interactiveItem != null)
			{
				interactiveItem.TriggerCollidingWithGreenPower();
			}
		}

		/// <summary>
		/// Resets static variables for new level.
		/// </summary>
		public static void ResetStatic()
		{
			Instances.Clear();
		}

		#region Static methods for searching FireTargets

		/// <summary>
		/// Returns an instance in range.
		/// Returns null when nothing matched.
		/// </summary>
		/// <param name="minX">Minimum position x</param>
		/// <param name="maxX">Maximum position x</param>
		/// <returns>
		/// Instance in the range.
		/// If nothing matched, returns null.
		/// </returns>
		public static FireTarget GetInstanceInRange(float minX, float maxX)
		{
			foreach (FireTarget target in Instances)
			{
				Vector3 position = target.transform.position;
				if (position.x >= minX &&
				    position.x <= maxX)
				{
					return target;
				}
			}

			return null;
		}

        /// <summary>
        /// Returns instances in range.
        /// </summary>
        /// <param name="minX">Minimum position x</param>
        /// <param name="maxX">Maximum position x</param>
        /// <returns>
        /// List of instances in the range.
        /// If nothing matched, returns empty list.
        /// </returns>
        public static List<FireTarget> GetInstancesInRange(float minX, float maxX)
        {
            List<FireTarget> targets = new List<FireTarget>();

            foreach (FireTarget target in Instances)
            {
                Vector3 position = target.transform.position;
                if (position.x >= minX &&
                    position.x <= maxX)
                {
                    targets.Add(target);
                }
            }

            return targets;
        }

        /// <summary>
        /// Returns instances in relative range of player position.
        /// </summary>
        /// <param name="minX">Minimum position x, relative from player position</param>
        /// <param name="maxX">Maximum position x, relative from player position</param>
        /// <returns>
        /// List of instances in the range.
        /// If nothing matched, returns empty list.
        /// </returns>
        public static List<FireTarget> GetInstancesInRangeRelativeToPlayer(float minX, float maxX)
        {
            float realMinX = InteractiveItem.PlayerTransform.position.x + minX;
            float realMaxX = InteractiveItem.PlayerTransform.position.x + maxX;

            return GetInstancesInRange(realMinX, realMaxX);
        }

        public static FireTarget GetInstanceInRangeRelativeToPlayer(float minX, float maxX)
        {
            float realMinX = InteractiveItem.PlayerTransform.position.x + minX;
            float realMaxX = InteractiveItem.PlayerTransform.position.x + maxX;

            return GetInstanceInRange(realMinX, realMaxX);
        }

        #endregion
    }
}
