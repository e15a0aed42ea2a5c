/*
 * Keeps an ObjectFollowerSimple's x offset set so that the object's right edge sits safeDistance
 * behind the followed position. It recomputes the offset in Awake and whenever SafeDistance is
 * assigned.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Progress;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine
{
	[RequireComponent(typeof(ObjectFollowerSimple))]
	public class RoadLineController : MonoBehaviour
	{
		private ObjectFollowerSimple objectFollowerSimple = null;

		[SerializeField]
		private float safeDistance = 5.0f;


		public float PositionY { get { return transform.position.y; } }

		public float SafeDistance
		{
			get { return safeDistance; }
			set
			{ 
				safeDistance = value;
				UpdateSafeDistance();
			}
		}


		private void Awake()
		{
			CacheComponent();
			UpdateSafeDistance();
		}

		private void CacheComponent()
		{
			objectFollowerSimple = GetComponent<ObjectFollowerSimple>();
		}

		/// <summary>
		/// The offset is half the world width minus safeDistance. A lossy x scale of 20 with a safe
		/// distance of 5 gives 20 / 2 - 5 = 5. Only x changes, and the y and z offsets are kept.
		/// </summary>
		private void UpdateSafeDistance()
		{
			Vector3 positionCorrection = objectFollowerSimple.PositionCorrection;
			positionCorrection.x = transform.lossyScale.x / 2.0f - safeDistance;

			objectFollowerSimple.PositionCorrection = positionCorrection;
		}
	}
}
