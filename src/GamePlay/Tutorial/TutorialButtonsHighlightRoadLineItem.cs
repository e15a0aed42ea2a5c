/*
 * Starts highlighting one tutorial button, picked by the serialized index, and shows the given
 * message.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Tutorial
{
	public class TutorialButtonsHighlightRoadLineItem : MonoBehaviour
	{
		[SerializeField] private string messageText;

		[Space] [Range(0, 2)] [Header("0 = ability, 1 = up, 2 = down")]
		[SerializeField] private int button;

		public void StartHighlighting()
		{
			// Values outside 0 to 2 highlight nothing.
			if (button == 0) TutorialGlobal.Current.StartHighlightAbilityButton(messageText);
			else if (button == 1) TutorialGlobal.Current.StartHighlightUpButton(messageText);
			else if (button == 2) TutorialGlobal.Current.StartHighlightDownButton(messageText);
		}
	}
}
