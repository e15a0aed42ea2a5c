/*
 * Raises fullEvent when skill filling reaches 1 and emptyEvent when it drops below. Events fire
 * only on a change of state, checked once per frame.
 */
using GALDETRO.GamePlay.Progress;
using UnityEngine;
using UnityEngine.Events;
using GALDETRO.GamePlay.Powerup;

namespace GALDETRO.GamePlay.UI
{
	public class AbilityNotifier : MonoBehaviour
	{
		[SerializeField] private SkillFillingProgress skillFilling;
		private bool lastState;

		[SerializeField] [Space]private UnityEvent emptyEvent = new UnityEvent();
		[SerializeField] private UnityEvent fullEvent  = new UnityEvent();
		
	    private void Awake()
		{
			// Seeding the state here means a bar that is already full at start raises no event.
			lastState = GetCurrentState();
		}

		private void Update()
		{
			var currentState = GetCurrentState();
			if (currentState != lastState) 
				Notify(currentState);
			lastState = currentState;
		}

		private void Notify(bool state)
		{
			if (state) fullEvent.Invoke();
			else emptyEvent.Invoke();
		}

		private bool GetCurrentState()
		{
			return skillFilling.Filling >= 1;
		}
	}
}
