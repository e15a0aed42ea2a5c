/*
 * Halts the player by disabling the linear mover when activated. Gravity is left as it was.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Player.StateMachine
{
	/// <summary>
	/// Stops player.
	/// </summary>
	public class StopStateController : PlayerStateController
	{
		public override void OnActive()
		{
		    SetMovementComponents();
		}

		private void SetMovementComponents()
		{
			PlayerLinearMover.enabled = false;
		}
	}
}
