/*
 * Grants the player one-time immortality when activated and removes it on expiry. Each renewal
 * adds one more grant.
 */
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.Pooling;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	public class SandStoneController : PowerupController
	{
		protected override void OnActive()
		{
			InteractiveItem.PlayerInformation.AddOneTimeImmortality();
		}

		protected override void OnDeactive()
		{
			InteractiveItem.PlayerInformation.DecreaseOneTimeImmortality();
		}

		protected override void OnAddMoreTime()
		{
			InteractiveItem.PlayerInformation.AddOneTimeImmortality();
		}
	}
}
