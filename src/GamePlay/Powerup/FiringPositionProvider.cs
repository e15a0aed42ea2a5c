/*
 * Picks a random firing point from an Inspector-filled list of transforms. The list must hold at
 * least one entry, or the index lookup throws.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.Pooling;
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	public class FiringPositionProvider : MonoBehaviour
	{
		[SerializeField]
		private List<Transform> firingPositions = new List<Transform>();

		public Vector3 GetFiringPosition()
		{
			// Random.Range with int arguments excludes the upper bound, so every entry from 0 to
			// Count - 1 is equally likely.
			int index = Random.Range(0, firingPositions.Count);

			return firingPositions[index].position;
		}

		public Transform GetFiringTransform()
		{
			int index = Random.Range(0, firingPositions.Count);

			return firingPositions[index];
		}
	}
}
