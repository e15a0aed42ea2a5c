/*
 * Shows the current player prototype's avatar at native size on this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.UI;

namespace GALDETRO.GamePlay.UI.GameOverPanel
{
	[RequireComponent(typeof(Image))]
	public class CurrentCharacterAvatarSetter : ContentSetter
	{
		private Image image;

		private void CacheComponents()
		{
			// The Image is looked up on the first call only and reused afterwards.
			if (image == null)
			{
				image = GetComponent<Image>();
			}
		}

		protected override void OnSetContent()
		{
			CacheComponents();
			image.sprite = GameSetting.CurrentSetting.PlayerPrototype.Avatar;
			image.SetNativeSize();
        }
	}
}
