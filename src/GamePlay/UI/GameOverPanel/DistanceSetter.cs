/*
 * Writes the run's distance followed by " m" into this object's Text.
 */
using GALDETRO.GamePlay.Progress;
using GALDETRO.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.GamePlay.UI.GameOverPanel
{
	public class DistanceSetter : ContentSetter
	{
		[SerializeField] private DistanceProgress distanceProgress;

		protected override void OnSetContent()
		{
			GetComponent<Text>().text = distanceProgress.Distance + " m";
		}
	}
}
