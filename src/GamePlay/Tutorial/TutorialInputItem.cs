/*
 * Makes a tutorial button show a highlight. It moves the button to the top of its siblings and
 * listens for one tap. That tap restores the sibling order, hides the highlight overlay and tells
 * TutorialGlobal to unfreeze time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GALDETRO.GamePlay.Tutorial
{
	[DisallowMultipleComponent]
	public class TutorialInputItem : MonoBehaviour
	{
		private int savedSiblingIndex;
		[SerializeField] private GameObject onHighlightingGameObject;
		[SerializeField] private EventTrigger eventTrigger;
		
		[Space] [SerializeField] private UnityEvent startHighLightingEvent = new UnityEvent();
		[SerializeField] private UnityEvent endHighLightingEvent = new UnityEvent();
		
		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		public void StartHighlighting()
		{
			savedSiblingIndex = transform.GetSiblingIndex();
			// Later siblings draw on top in Unity UI; the old index is saved so EndHighlighting
			// can put the button back.
			transform.SetAsLastSibling();
			// Only the first trigger entry is hooked, and OnTapButton removes the listener again,
			// so one tap ends one highlight.
			eventTrigger.triggers[0].callback.AddListener(OnTapButton);
			onHighlightingGameObject.SetActive(true);
			startHighLightingEvent.Invoke();
		}

		public void EndHighlighting()
		{
			transform.SetSiblingIndex(savedSiblingIndex);
			onHighlightingGameObject.SetActive(false);
			TutorialGlobal.Current.EndHighlightingControl();
			
			endHighLightingEvent.Invoke();
		}

		private void OnTapButton(BaseEventData baseEventData)
		{
			eventTrigger.triggers[0].callback.RemoveListener(OnTapButton);
			EndHighlighting();
		}
	}
}
