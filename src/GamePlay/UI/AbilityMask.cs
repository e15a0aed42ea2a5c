/*
 * Fills the mask by the uncharged part of the skill each frame; filling 0.3 gives fillAmount 0.7.
 */
using GALDETRO.GamePlay.Progress;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.GamePlay.UI
{
	public class AbilityMask : MonoBehaviour
	{
		[SerializeField] private Image maskImage;
		[SerializeField] private SkillFillingProgress skillFillingProgress;

		private void Update()
		{
			maskImage.fillAmount = 1 - skillFillingProgress.Filling;
		}
	}
}
