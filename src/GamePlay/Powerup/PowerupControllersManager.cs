/*
 * Indexes the PowerupController components found on its direct children by their PowerupKind. It
 * routes activation requests to them, either at once or after a delay, and can force-end them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	public class PowerupControllersManager : MonoBehaviour
	{
		private Dictionary<PowerupKind, PowerupController> powerupControllers = new Dictionary<PowerupKind, PowerupController>();


		private void Awake()
		{
			FindPowerupControllers();
		}

		public void ActivePowerup(PowerupKind powerupKind, float duration)
		{
			powerupControllers[powerupKind].Activate(duration);
		}

		/// <summary>
		/// The delayed overload starts a coroutine on this manager, so the request is lost if this
		/// object is disabled or destroyed before the wait ends.
		/// </summary>
		public void ActivePowerup(PowerupKind powerupKind, float duration, float delayTime)
		{
			StartCoroutine(ActivatePowerupWithDelayTime(powerupKind, duration, delayTime));
		}

		/// <summary>
		/// Each controller only has its timer zeroed, so the actual deactivation completes on the
		/// next frame.
		/// </summary>
		public void DeactiveAllPowerup()
		{
			foreach(PowerupKind powerupKind in powerupControllers.Keys)
			{
				powerupControllers[powerupKind].ForceDeactive();
			}
		}

		private IEnumerator ActivatePowerupWithDelayTime(PowerupKind powerupKind, float duration, float delayTime)
		{
			yield return new WaitForSeconds(delayTime);

			powerupControllers[powerupKind].Activate(duration);
		}

		/// <summary>
		/// Only immediate children are scanned, not deeper descendants.
		/// </summary>
		private void FindPowerupControllers()
		{
			foreach(Transform child in transform)
			{
				var controller = child.GetComponent<PowerupController>();

				if (controller != null)
				{
					AddController(controller);
				}
			}
		}

		private void AddController(PowerupController powerupController)
		{
			// Dictionary.Add throws when two children share a PowerupKind, so each kind may appear
			// on only one child.
			powerupControllers.Add(powerupController.PowerupKind, powerupController);
		}
	}
}
