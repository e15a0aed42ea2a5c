/*
 * Asset pairing a level from 0 to 10 with a list of RoadSegment prefabs that are grouped under it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine
{
	[CreateAssetMenu]
	public class RoadSegmentsGroup : ScriptableObject
	{
		[SerializeField]
		[Range(0, 10)]
		private int level = 0;
		public int Level
		{
			get { return level; }
			set { level = value; }
		}

		[SerializeField]
		[Space]
		private List<RoadSegment> roadSegments = new List<RoadSegment>();
		public List<RoadSegment> RoadSegments
		{
			get { return roadSegments; }
			set { roadSegments = value; }
		}
	}
}
