/*
 * Shows this item's serialized message in the tutorial text box.
 */
using UnityEngine;
namespace GALDETRO.GamePlay.Tutorial
{
	public class TutorialTextRoadLineItem : MonoBehaviour
	{
		[SerializeField] private string tutorialText = "Some tutorial message";

		public void SetTutorialText()
		{
			TutorialGlobal.Current.SetTutorialText(tutorialText);
		}
	}
}
