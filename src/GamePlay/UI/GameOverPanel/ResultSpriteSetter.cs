/*
 * Picks the result image from the game mode and shows it at native size; only Story mode shows
 * either victory or defeat.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.UI;

namespace GALDETRO.GamePlay.UI.GameOverPanel
{
	public class ResultSpriteSetter : ContentSetter
	{
		[SerializeField] private Sprite victorySprite;
		[SerializeField] private Sprite defeatSprite;
		[SerializeField] private Sprite endlessModeSprite;
		[SerializeField] private Sprite tutorialSprite;
		[SerializeField] private Sprite testModeSprite;

		protected override void OnSetContent()
		{
			var image = GetComponent<Image>();
			Sprite sprite = null;
			switch (GameSetting.CurrentSetting.GameMode)
			{
				case GameMode.Tutorial:
					sprite = tutorialSprite;
					break;
				case GameMode.Story:
					// A Story run counts as a victory only if the finish item was hit.
					if (GameController.Current.HitFinishItem) sprite = victorySprite;
					else sprite = defeatSprite;
					break;
				case GameMode.Endless:
					sprite = endlessModeSprite;
					break;
				case GameMode.Test:
					sprite = testModeSprite;
					break;
				// For any other mode the sprite stays null and the Image is cleared.
				default:
					break;
			}

			image.sprite = sprite;
			image.SetNativeSize();
		}
	}
}
