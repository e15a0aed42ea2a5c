/*
 * Asks the shared PowerupControllersManager to start its configured kind after delayTime seconds.
 * The duration comes from either the player's ability time or the item time for that kind.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	public class PowerupActivator : MonoBehaviour
	{
		[SerializeField]
		private PowerupKind powerupKind;
		public PowerupKind PowerupKind
		{
			get { return powerupKind; }
			set { powerupKind = value; }
		}
		[SerializeField]
		[Space]
		private bool usePlayerAbilityTime = false;

		[SerializeField]
		private float delayTime = 0.5f;


		public void Activate()
		{
			InteractiveItem.PowerupControllersManager.ActivePowerup(PowerupKind, GetDuration(), delayTime);
		}

		/// <summary>
		/// The usePlayerAbilityTime flag picks which GameSetting value sets the duration. The kind
		/// is not passed when the ability time is used.
		/// </summary>
		private float GetDuration()
		{
			if (usePlayerAbilityTime)
			{
				return GameSetting.CurrentSetting.GetAbilityEffectiveTime();
			}

			return GameSetting.CurrentSetting.GetItemEffectiveTime(PowerupKind);
		}
	}
}
