/*
 * Trigger set up in the Inspector: SetAniamtion starts animationName on an AnimationController,
 * and the controller's finish and event callbacks are raised again as UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.Animation {
	public class AnimationSetter : MonoBehaviour
	{
		[SerializeField]
		private AnimationController animationController;		

		[SerializeField]
		[Space]
		[Header("Animation parameters")]
		private string animationName;
		
		[SerializeField]
		private bool loop;
		
		[SerializeField]
		private float timeScale = 1;
		
		[SerializeField]
		[Header("Event")]
		private UnityEvent finishEvent = new UnityEvent();
		
		[SerializeField]
		private GaldetroEvent animationEvent = new GaldetroEvent();

		private void Awake() {
			// Falls back to an AnimationController on this object when none is assigned.
			if(animationController == null) {
				animationController = GetComponent<AnimationController>();
			}
		}

		public void SetAniamtion() {
			// The callbacks forward to finishEvent and animationEvent, so listeners wired in the
			// Inspector run when the controller calls them.
			animationController.SetAnimation(animationName, loop, timeScale, FinishCallback, EventCallback);
		}

		private void FinishCallback() {
			finishEvent.Invoke();
		}

		private void EventCallback(GaldetroEventParameter galdetroEventParameter) {
			animationEvent.Invoke(galdetroEventParameter);
		}

	}

}
