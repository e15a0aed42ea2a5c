/*
 * One stretch of road with a length, its element objects and the areal-activation objects it
 * registers. It can make an empty copy and fill that copy element by element across frames, so a
 * large segment can be cloned without a single heavy frame. Activate registers the areal objects
 * with ArealActivationGlobal, then shows the segment. A static placeholder segment stands in where
 * no content is needed, and an editor check rejects segments nested inside other segments.
 */
using GALDETRO.GamePlay.ArealActivation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine
{
	[DisallowMultipleComponent]
	public class RoadSegment : MonoBehaviour
	{
		[SerializeField]
		[Space]
		private bool containPetSummoner = false;

		/// <summary>
		/// The lower bound equals one gizmo block of 10.24 units.
		/// </summary>
		[SerializeField]
		[Range(10.24f, 500.0f)]
		private float segmentLength = 10.24f;
		public float SegmentLength
		{
			get { return segmentLength; }
			private set { segmentLength = value; }
		}

		[SerializeField]
		private List<GameObject> roadElements = new List<GameObject>();
		public List<GameObject> RoadElements
		{
			get { return roadElements; }
		}

		[SerializeField]
		private List<ArealActivationObject> arealActivationObjects = new List<ArealActivationObject>();
		public List<ArealActivationObject> ArealActivationObjects
		{
			get { return arealActivationObjects; }
		}

		public bool ContainPetSummoner
		{
			get { return containPetSummoner; }
			private set{ containPetSummoner = value; }
		}

		/// <summary>
		/// Shared by every caller of GetEmptyRoadSegment.
		/// </summary>
		private static RoadSegment emptyRoadSegment = null;

		/// <summary>
		/// Copies the length, the pet-summoner flag and the active state, but no elements.
		/// CloneElementAsync fills the copy afterwards.
		/// </summary>
		public RoadSegment GetEmptyClone()
		{
			var emptyClone = new GameObject().AddComponent<RoadSegment>();
			emptyClone.gameObject.SetActive(gameObject.activeSelf);
			emptyClone.SegmentLength = SegmentLength;
			emptyClone.ContainPetSummoner = ContainPetSummoner;

			return emptyClone;
		}

		/// <summary>
		/// Each step is followed by a yield so that one element's cloning spreads over several
		/// frames. Only an ArealActivationObject on the clone's root object is recorded, not one on
		/// its children.
		/// </summary>
		public IEnumerator CloneElementAsync(int index, RoadSegment targetRoadSegment)
		{
			GameObject clonedElement = Instantiate(roadElements[index]);
			yield return null;
			clonedElement.transform.parent = targetRoadSegment.transform;
			yield return null;
			
			var arealActivationObject = clonedElement.GetComponent<ArealActivationObject>();
			yield return null;
			if (arealActivationObject != null)
			{
				targetRoadSegment.ArealActivationObjects.Add(arealActivationObject);
			}
			yield return null;
		}

		/// <summary>
		/// The objects are registered before the segment becomes active.
		/// </summary>
		public void Activate()
		{
			AddArealActivationObjectsToArealActivationGlobal();

			gameObject.SetActive(true);
		}

		private void AddArealActivationObjectsToArealActivationGlobal()
		{
			ArealActivationGlobal.Current.AddNewActivationObjects(ArealActivationObjects);
		}

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.green;
			Gizmos.DrawCube(transform.position, new Vector3(0.2f, 1.0f, 0.01f));
			Gizmos.DrawCube(transform.position + Vector3.right * segmentLength, new Vector3(0.2f, 1.0f, 0.01f));
			Gizmos.DrawLine(transform.position, transform.position + Vector3.right * segmentLength);

			Gizmos.color = Color.red;
			// Red guide lines mark 3.84 units above and below the segment across its full length.
			Gizmos.DrawLine(transform.position + Vector3.up * 3.84f, transform.position + Vector3.right * segmentLength + Vector3.up * 3.84f);
			Gizmos.DrawLine(transform.position + Vector3.down * 3.84f, transform.position + Vector3.right * segmentLength + Vector3.down * 3.84f);

			Gizmos.color = Color.magenta;
			// Magenta markers fall every 10.24 units up to the length. A length of 30 gives
			// markers at 10.24 and 20.48, since 30.72 is past the end.
			for (float cursor = 10.24f; cursor <= SegmentLength; cursor += 10.24f)
			{
				Gizmos.DrawCube(transform.position + Vector3.right * cursor, new Vector3(0.2f, 1.0f, 0.01f));
			}
		}

		/// <summary>
		/// The first call creates the placeholder, and every later call returns that same object
		/// whatever length it passes.
		/// </summary>
		public static RoadSegment GetEmptyRoadSegment(float segmentLength)
		{
			if (emptyRoadSegment != null)
			{
				return emptyRoadSegment;
			}

			emptyRoadSegment = CreateEmptyRoadSegment(segmentLength);
			return emptyRoadSegment;
		}

		private static RoadSegment CreateEmptyRoadSegment(float segmentLength)
		{
			RoadSegment roadSegment = new GameObject("EmptyRoadSegment").AddComponent<RoadSegment>();
			roadSegment.segmentLength = segmentLength;
			return roadSegment;
		}

		public void Reset()
		{
			// Both lookups include this component itself, so a count above 1 means another
			// RoadSegment is above or below it.
			if (GetComponentsInParent<RoadSegment>().Length > 1 || GetComponentsInChildren<RoadSegment>().Length > 1)
			{
				throw new Exception("RoadSegment can not be nested.");
			}
		}

		[ContextMenu("Check PetSommoner")]
		public void CheckPetSommoner()
		{
		}
	}

}
