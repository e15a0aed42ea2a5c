/*
 * Shows the ability icon of the current player prototype on both the icon and its mask image, each
 * at native size.
 */
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.UI;
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.UI;

namespace GALDETRO.GamePlay.UI
{
	public class CharacterAbilityIconSetter : ContentSetter
	{
		[SerializeField] private Image abilityIcon;
		[SerializeField] private Image abilityMask;

		protected override void OnSetContent()
		{
			var abilityKind = GameSetting.CurrentSetting.PlayerPrototype.Ability;
			var powerUpInfo = PowerUpInformation.GetPowerUpInformatinByKind(abilityKind);
			var icon = powerUpInfo.IconSprite;
			abilityIcon.sprite = icon;
			// The mask uses the same sprite as the icon, so its fill shape matches the icon.
			abilityMask.sprite = icon;

			abilityIcon.SetNativeSize();
			abilityMask.SetNativeSize();
		}
	}
}
