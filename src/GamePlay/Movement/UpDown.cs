/*
 * Moves this GameObject's y back and forth between minY and maxY at constant speed, in world or
 * local space. It covers the full range once per periodDuration, so a full up-and-down cycle takes
 * twice that. Start places it at a fraction of the range and picks the first direction, and
 * FixedUpdate moves it on and reverses at the bounds.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{

    public class UpDown : MonoBehaviour
    {
		#region Serialized members
		[SerializeField] private float minY = -0.5f;

		[SerializeField] private float maxY = 0.5f;

		[SerializeField] private float periodDuration = 1f;

		[SerializeField] [Range(0, 1)] private float initialPosition = 0.5f;

        [SerializeField] [Space] private bool moveInWorldSpace = false;

		[SerializeField] [Tooltip("true: reach to max")]  private bool initialDirection = true;
		#endregion

		private float currentY;

		private float speed = 3f;
	
		void Start()
		{
			this.currentY = Mathf.Lerp(this.minY, this.maxY, this.initialPosition);

			// For example, a range of -0.5 to 0.5 with periodDuration 1 gives a speed of 1 per
			// second, negated when initialDirection is false.
			this.speed = Mathf.Abs((maxY - minY) /  this.periodDuration) * (initialDirection ? 1 : -1);
			
			this.UpdatePosition();
		}

		void FixedUpdate()
		{
			this.currentY += Time.fixedDeltaTime * this.speed;
			if (this.currentY > this.maxY || this.currentY < this.minY)
			{
				this.speed *= -1;
				// Clamping after the reversal stops an overshoot from carrying past the bound into
				// the next step.
				this.currentY = Mathf.Clamp(this.currentY, this.minY, this.maxY);
			}
		
			this.UpdatePosition();
		}

		private void UpdatePosition()
		{
			if (this.moveInWorldSpace)
			{
				var currentPosition = this.transform.position;

				currentPosition.y = this.currentY;

				this.transform.position = currentPosition;
			}
			else
			{
				var currentPosition = this.transform.localPosition;

				currentPosition.y = this.currentY;

				this.transform.localPosition = currentPosition;
			}
		}
    }
}
