/*
 * Clears the static state of interactive items and fire targets when this object wakes.
 */
using UnityEngine;

namespace GALDETRO.GamePlay
{
	public class StaticReset : MonoBehaviour
	{
		private void Awake()
		{
			InteractiveItem.ResetStatic();
			Powerup.Fire.FireTarget.ResetStatic();
		}
	}
}
