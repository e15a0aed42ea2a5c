/*
 * Applies this item's four serialized flags to the tutorial's ability, up and down buttons and the
 * ability lock when SetButtonsActivation is called.
 */
using GALDETRO.GamePlay.Tutorial;
using UnityEngine.Events;
using UnityEngine;

namespace GALDETRO.GamePlay.Tutorial
{
	public class TutorialButtonsActivationRoadLineItem : MonoBehaviour
	{
		[SerializeField] private bool abilityButton = true;
		[SerializeField] private bool downButton    = true;
		[SerializeField] private bool upButton      = true;
		[SerializeField] private bool abilityLock   = true;

		public void SetButtonsActivation()
		{
			// The fields are passed as ability, up, down, lock, which matches the parameter order
			// of SetActiveInput.
			TutorialGlobal.Current.SetActiveInput(abilityButton, upButton, downButton,abilityLock);
		}
	}
}
