/*
 * Scales a transform uniformly from one factor to another over a duration. StartScaling applies
 * the starting scale at once and enables the component. Each Update applies the lerped scale and
 * then moves the counter forward, and the component disables itself when the counter reaches the
 * duration.
 */
using UnityEngine;


namespace GALDETRO.GamePlay.Movement
{
	public class Scaler : MonoBehaviour
	{
		private float scaleFrom;
		private float scaleTo;
		private float duration;
		private Transform subjectTransform;

		private float timeCounter;
		private bool scalingFlag;
		private Vector3 currentScale;


		void Awake()
		{
			if (!this.scalingFlag)
				this.enabled = false;
		}

		public void StartScaling(Transform subjectTransform, float scaleFrom, float scaleTo, float duration)
		{
			this.subjectTransform = subjectTransform;
			this.scaleFrom = scaleFrom;
			this.scaleTo = scaleTo;
			this.duration = duration;

			this.timeCounter = 0;

			this.UpdateScale();

			this.scalingFlag = true;
			this.enabled = true;
		}

		void Update()
		{
			this.UpdateScale();

			UpdateTimeCounter();
		}

		private void UpdateTimeCounter()
		{
			timeCounter = Mathf.MoveTowards(timeCounter, duration, Time.deltaTime);

			// MoveTowards lands exactly on duration, so this equality test is reached and scaling
			// finishes.
			if (timeCounter == duration)
				 FinishScaling();
		}

		private void UpdateScale()
		{
			currentScale = Vector3.one * Mathf.Lerp(scaleFrom, scaleTo, timeCounter / duration);
			subjectTransform.localScale = currentScale;
		}

		private void FinishScaling()
		{
			scalingFlag = false;
			this.enabled = false;
		}

	}
}
