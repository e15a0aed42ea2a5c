/*
 * Holds a power-up's display name, description and icon as an asset. It also loads the asset for a
 * given PowerupKind from a Resources folder, using a path built from the kind's name.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	[CreateAssetMenu]
	public class PowerUpInformation : ScriptableObject
	{
		private static readonly string PowerUpInformatinPathPattern = "ScriptableObjects/PowerUpInformation/{0}";

		[SerializeField]
		private string powerupName = null;

		[SerializeField]
		private string description = null;

		[SerializeField]
		private Sprite iconSprite = null;


		public string Description
		{
			get { return description; }
		}

		public Sprite IconSprite
		{
			get { return iconSprite; }
		}

		public string PowerupName
		{ 
			get { return powerupName; } 
		}

		/// <summary>
		/// Resources.Load returns null when no PowerUpInformation asset exists at that path, so
		/// callers get null for a kind with no asset.
		/// </summary>
		public static PowerUpInformation GetPowerUpInformatinByKind(PowerupKind kind)
		{
			return Resources.Load<PowerUpInformation>(GetPath(kind));			
		}

		private static string GetPath(PowerupKind kind)
		{
			// Formatting the enum writes its member name, so a kind named K resolves to
			// "ScriptableObjects/PowerUpInformation/K".
			return string.Format(PowerUpInformatinPathPattern, kind);				
		}
	}
}
