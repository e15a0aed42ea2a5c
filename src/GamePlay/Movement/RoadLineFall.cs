/*
 * Makes an object drop under a fixed downward acceleration once its x is behind the road line by
 * at least half the line's world width. After it has fallen a set distance, the component disables
 * itself and, if one is assigned, destroys a chosen GameObject. The road line transform is read
 * from InteractiveItem.RoadLineTransform in Awake, together with its lossy x scale.
 */
using System.Collections;
using UnityEngine;


namespace  GALDETRO.GamePlay.Movement
{
	public class RoadLineFall : MonoBehaviour
	{
		private const float GravityY = -30f;

		#region Serialized members
		[SerializeField] private GameObject gameObjectToDestroyAfterFalling = null;

		[SerializeField] private float fallingDistance = 8f; 
		#endregion

		private Transform roadLineTransform;
		private float haftRoadLineWidth;
		private bool fallingFlag;


		#region Unity events
		void Awake()
		{
			this.CacheComponents();
			this.haftRoadLineWidth = this.roadLineTransform.lossyScale.x / 2f;
		}
		#endregion
		

		#region Private methods

		private void CacheComponents()
		{
			roadLineTransform = InteractiveItem.RoadLineTransform;
		}

		private bool OutOfRoadLine()
		{
			var roadLinePositionX = this.roadLineTransform.position.x;
			var distanceBetweenSemmentAndRoadLine = roadLinePositionX - this.gameObject.transform.position.x;
			// Only the road line being ahead of this object in x counts. For example, a line at x
			// = 10 with x scale 4 gives a half width of 2, so the fall starts once this object's x
			// is 8 or less.
			return distanceBetweenSemmentAndRoadLine >= this.haftRoadLineWidth;
		}

		void Update()
		{
			// While a fall is running, this stops Update from starting a second coroutine.
			if (this.fallingFlag)
				return;

			if (this.OutOfRoadLine())
			{
				fallingFlag = true;
				this.StartCoroutine(Fall());
			}
		}

		private IEnumerator Fall()
		{
			float speedY = 0, feltDistance = 0;
			while (feltDistance < fallingDistance)
			{
				// Speed is updated before position each step. The loop ends once the summed
				// absolute drop reaches fallingDistance, so the final drop can exceed it by up to
				// one frame's step.
				speedY += GravityY * Time.deltaTime;
				var deltaY = speedY * Time.deltaTime;
				this.transform.Translate(0, deltaY, 0);
				feltDistance += Mathf.Abs(deltaY);

				yield return null;
			}

			this.StopFalling();

			yield return null;

		}

		private void StopFalling()
		{
			this.enabled = false;
			this.fallingFlag = false;

			if (this.gameObjectToDestroyAfterFalling != null)
				Destroy(gameObjectToDestroyAfterFalling);
		}

		#endregion
	}
}
