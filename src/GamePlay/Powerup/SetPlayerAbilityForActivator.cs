/*
 * Sets the sibling PowerupActivator's kind to the current player prototype's ability during Awake,
 * before any activation.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	[RequireComponent(typeof(PowerupActivator))]
	public class SetPlayerAbilityForActivator : MonoBehaviour
	{
		private void Awake()
		{
			GetComponent<PowerupActivator>().PowerupKind = GameSetting.CurrentSetting.PlayerPrototype.Ability;
		}
	}
}
