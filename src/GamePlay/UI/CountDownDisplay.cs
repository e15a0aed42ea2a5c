/*
 * Counts down from startFrom to 0 on a text label, one step per timeInterval seconds of unscaled
 * time. Because the time is unscaled, it keeps running while Time.timeScale is 0. When the count
 * reaches 0, finishCountingEvent is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.UI
{
	public class CountDownDisplay : MonoBehaviour
	{
		[SerializeField] private int startFrom;
		[SerializeField] private float timeInterval;
		[Space] [SerializeField] private Text displayText;

		private int currentValue;
		private float timeCounter;

		private bool countingFlag;

		[SerializeField, Space] private UnityEvent finishCountingEvent = new UnityEvent();

		private void Awake()
		{
			// The component stays disabled until StartCounting is called.
			if (!countingFlag) enabled = false;
		}

		public void StartCounting()
		{
			countingFlag = true;
			enabled = true;
			timeCounter = 0;
			currentValue = startFrom;
			UpdateDisplay();
			StartCoroutine(CountDown());
		}


		private IEnumerator CountDown()
		{
			// If startFrom is 0 or less, the loop never runs and the finish event never fires.
			while (currentValue > 0)
			{
				if (UpdateTimeCounterCritical())
				{
					currentValue--;
					// The event fires before the label changes to 0, so listeners still see the
					// previous number shown.
					if (currentValue == 0) FinishCounting();
					UpdateDisplay();
				}

				yield return null;
			}

			yield return null;
		}

		private void UpdateDisplay()
		{
			displayText.text = currentValue.ToString();
		}

		private bool UpdateTimeCounterCritical()
		{
			// MoveTowards clamps at timeInterval, so the equality test hits exactly and any
			// leftover time is dropped. With startFrom 3 and interval 1, the label shows 3, then
			// 2, 1 and 0 at about one-second steps.
			timeCounter = Mathf.MoveTowards(timeCounter, timeInterval, Time.unscaledDeltaTime);
			if (timeCounter == timeInterval)
			{
				timeCounter = 0;
				return true;
			}

			return false;
		}

		private void FinishCounting()
		{
			countingFlag = false;
			enabled = false;
			finishCountingEvent.Invoke();
		}
	}
}
