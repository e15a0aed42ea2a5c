/*
 * Two points count as equal when the distance between them is at most the tolerance, boundary
 * included.
 */
using UnityEngine;


namespace GALDETRO.GamePlay.Movement
{
	public static class MovementHelper
	{
		public static bool EqualVectors(Vector3 v1, Vector3 v2, float toleration)
		{
			return Vector3.Distance(v1, v2) <= toleration;
		}
	}
}
