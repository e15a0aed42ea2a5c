/*
 * During Awake, picks one RoadSegmentsReposity for the current GameMode, activates it and hands it
 * to the sibling RoadSegmentsSpawner. By default it also destroys every repository the mode does
 * not use. In Story mode the story list is indexed by StoryId. Any GameMode value not covered by
 * the switches throws.
 */
using System.Collections.Generic;
using UnityEngine;

using GALDETRO.GamePlay.RoadLine.SegmentsReposity;

namespace GALDETRO.GamePlay.RoadLine
{
	[RequireComponent(typeof(RoadSegmentsSpawner))]
	public class RoadSegmentRepositySetter : MonoBehaviour
	{
		[SerializeField]
		[Space]
		private RoadSegmentsReposity tutorialReposity = null;

		[Space]
		[SerializeField]
		private RoadSegmentsReposity endlessReposity = null;
		public RoadSegmentsReposity EndlessReposity
		{
			get { return endlessReposity; }
		}

		[SerializeField]
		[Space]
		private RoadSegmentsReposity testReposity = null;

		[SerializeField]
		[Space]
		private List<RoadSegmentsReposity> storyReposities = new List<RoadSegmentsReposity>();

		/// <summary>
		/// When false, the unused repositories stay in the scene in whatever active state they
		/// already had.
		/// </summary>
		[SerializeField]
		[Space]
		private bool destroyOthers = true;

		private void Awake()
		{
			// Runs before the cleanup, and the cleanup in each mode leaves out the repository
			// chosen here.
			SetRoadSegmentReposity();

			if (destroyOthers)
			{
				DestroyUnsedReposity();
			}
		}

		private void SetRoadSegmentReposity()
		{
			RoadSegmentsReposity roadSegmentsReposity = GetRoadSegmentsReposity();
			roadSegmentsReposity.gameObject.SetActive(true);

			GetComponent<RoadSegmentsSpawner>().Reposity = roadSegmentsReposity;
		}

		private RoadSegmentsReposity GetRoadSegmentsReposity()
		{
			switch (GameSetting.CurrentSetting.GameMode)
			{
				case GameMode.Tutorial: return tutorialReposity;
				case GameMode.Story: return GetStoryModeRoadSegmentsReposity(); 
				case GameMode.Endless: return EndlessReposity;
				case GameMode.Test: return testReposity;
				default: throw new System.Exception("RoadSegmentRepositySetter does not cover all GameMode.");
			}
		}

		private RoadSegmentsReposity GetStoryModeRoadSegmentsReposity()
		{
			// StoryId is used directly as a list index. StoryId 2 selects the third entry, and an
			// id outside the list throws.
			int storyLevelId = GameSetting.CurrentSetting.StoryId;

			return storyReposities[storyLevelId];
		}

		private void DestroyUnsedReposity()
		{
			switch (GameSetting.CurrentSetting.GameMode)
			{
				case GameMode.Tutorial:
					Destroy(testReposity.gameObject);
					Destroy(EndlessReposity.gameObject);
					DestroyAllStoryReposities();
					break;

				case GameMode.Story:
					Destroy(testReposity.gameObject);
					Destroy(EndlessReposity.gameObject);
					Destroy(tutorialReposity.gameObject);
					DestroyAllStoryRepositiesExcept(GameSetting.CurrentSetting.StoryId);
					break;

				case GameMode.Endless:
					Destroy(testReposity.gameObject);
					Destroy(tutorialReposity.gameObject);
					DestroyAllStoryReposities();
					break;

				case GameMode.Test:
					Destroy(tutorialReposity.gameObject);
					Destroy(EndlessReposity.gameObject);
					DestroyAllStoryReposities();
					break;

				default: throw new System.Exception("RoadSegmentRepositySetter does not cover all GameMode.");
			}
		}

		private void DestroyAllStoryReposities()
		{
			foreach(RoadSegmentsReposity roadSegmentsReposity in storyReposities)
			{
				Destroy(roadSegmentsReposity.gameObject);			
			}			
		}

		/// <summary>
		/// Removes every story repository except the one at exceptionId, matching the index the
		/// Story selection used.
		/// </summary>
		private void DestroyAllStoryRepositiesExcept(int exceptionId)
		{
			for (int i = 0; i < storyReposities.Count; i++)
			{
				if (i != exceptionId)
				{
					Destroy(storyReposities[i].gameObject);
				}
			}
		}
	}
}
