/*
 * Loads the road-segment scenes additively and then the gameplay scene, all through one shared
 * multi-scene loader with a weighted progress bar. If the clone dictionary already holds road
 * segments, only the gameplay scene is loaded, at weight 1. Otherwise the bonus and level scene
 * names and weights are queued in two parallel lists and loaded first. When they finish, their
 * road segments go into the clone dictionary and the gameplay scene is loaded with the remaining
 * weight. After gameplay loads, a short frame wait runs before the loader is finished and removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALDETRO.GamePlay.CloneRoadSegment;
using GALDETRO.GamePlay.RoadLine.RoadSegmentsScene;
using UnityEngine;

namespace GALDETRO.GamePlay
{
	public class RoadSegmentsPreloader : MonoBehaviour
	{
		#region Multi loader
		/// <summary>
		/// Loader shared by both loading passes; it is finished and destroyed once gameplay is
		/// ready.
		/// </summary>
		[SerializeField] private MultiAddictiveScenesLoader multiAddictiveScenesLoader;
		/// <summary>
		/// Parallel to progressWeights: entry i of each list describes the same scene, so both must
		/// be appended together, as AddScene does.
		/// </summary>
		private List<string> scenesNames = new List<string>();
		private List<float> progressWeights = new List<float>();
		#endregion
		
		#region Serialized fields
		[Space] [SerializeField] private RoadLine.RoadSegmentsSceneGroup bonusScenes;
		/// <summary>
		/// Bar share for all bonus scenes together; each scene gets an equal slice.
		/// </summary>
		[Range(0,0.4f)] [Space] [SerializeField] private float totalBonusProgress = 0.25f;
		[Range(0,0.4f)] [SerializeField] private float totalLevelProgress = 0.25f;
		#endregion
		
		private void Awake()
		{
			StartCoroutine(AwakeAsync());
		}

		private IEnumerator AwakeAsync()
		{
			yield return new WaitForSeconds(0.1f);
			GetTestGameSetting();

			// A non-empty dictionary means segments were kept from an earlier run, so the preload
			// pass is skipped.
			if (CloneRoadSegmentLoader.Current.NumberOfRoadSegmentsSceneInDictionary == 0)
			{
				PreloadRoadSegmentments();
			}
			else
			{
				multiAddictiveScenesLoader.StartLoading(new[] {"Scenes/GamePlay"}, new[] {1f}, OnFinishLoadingGamePlay);
			}
		}

		private void PreloadRoadSegmentments()
		{
			// Bonus
			AddBonusScenes();
			
			// level
			if (GameSetting.CurrentSetting.GameMode == GameMode.Endless)
			{
				AddEndlessLevelScenes();
			}
			else
			{
				AddStoryLevelScenes();
			}

			// With 4 bonus scenes, 5 level scenes and both totals at 0.25, the queued weights are
			// 0.0625 four times and 0.05 five times, summing to 0.5.
			multiAddictiveScenesLoader.StartLoading(scenesNames.ToArray(),
				progressWeights.ToArray(),
				OnFinishPreLoading);
		}

		private void GetTestGameSetting()
		{
		}

		private void OnFinishPreLoading()
		{
			AddBonusesToCloneDictionary();
			// Bonus segments are always copied into the clone dictionary; level segments are
			// copied only in Endless mode, and only Endless keeps the loader instance and its
			// segments.
			if (GameSetting.CurrentSetting.GameMode == GameMode.Endless) AddEndlessToCloneDictionary();

			if (GameSetting.CurrentSetting.GameMode == GameMode.Endless)
			{
				CloneRoadSegmentLoader.Current.KeepThisInstanceAndRoadSegments();
			}

			// The gameplay scene takes what is left of the bar, for example 1 - 0.25 - 0.25 = 0.5,
			// so the two passes together reach 1.
			multiAddictiveScenesLoader.ContinueLoading(new[] {"Scenes/GamePlay"},
				new[] {1 - totalBonusProgress - totalLevelProgress},
				OnFinishLoadingGamePlay);
		}


		private void OnFinishLoadingGamePlay()
		{
			StartCoroutine(WaitForGamePlayToStart(2));
		}

		private IEnumerator WaitForGamePlayToStart(int numberOfFrames)
		{
			var i = 0;
			// The predicate is true for i = 0 and 1 and false at 2, so the coroutine resumes after
			// about two frames and gameplay objects get their first frames before the loader is
			// finished.
			yield return new WaitWhile(() => i++ < numberOfFrames);

			multiAddictiveScenesLoader.Finish();
			// Finish must run first, while the component still exists; Destroy removes only this
			// component, not its GameObject.
			Destroy(multiAddictiveScenesLoader);
		}
		
		#region Check roadsegment scenes against clone dic

		private void AddBonusesToCloneDictionary()
		{
			foreach (var bonusSceneName in bonusScenes.AllSceneNames)
			{
				AddSceneToCloneDictionary(bonusSceneName);
			}
		}

		private void AddEndlessToCloneDictionary()
		{
			var roadSegmentsSceneGroup = GameSetting.CurrentSetting.RoadSegmentsSceneGroup;
			foreach (var sceneName in roadSegmentsSceneGroup.AllSceneNames)
			{
				AddSceneToCloneDictionary(sceneName);
			}
		}

		private void AddSceneToCloneDictionary(string sceneName)
		{
			// The segments are stored under the scene's own name, and only when the lookup hands a
			// scene to the callback.
			RoadSegmentSceneLoader.Current.TryRetrievingRoadSegmentScene(sceneName,
				rs => { CloneRoadSegmentLoader.Current.AddToDictionary(sceneName, rs.RoadSegments); });
		}
		#endregion


		#region Check for game level

		#region Story
		private void AddStoryLevelScenes()
		{
			var sceneGroup = GameSetting.CurrentSetting.RoadSegmentsSceneGroup;
			// Each level scene gets an equal share of totalLevelProgress; with an empty name array
			// the division yields infinity or NaN, but nothing is queued because the loop never
			// runs.
			var progressWeight = totalLevelProgress / sceneGroup.AllSceneNames.Length;
			foreach (var sceneName in sceneGroup.AllSceneNames) AddScene(sceneName, progressWeight);
		}
		#endregion

		#region Endless

		private void AddEndlessLevelScenes()
		{
			var sceneGroup = GameSetting.CurrentSetting.RoadSegmentsSceneGroup;
			var progressWeight = totalLevelProgress / sceneGroup.AllSceneNames.Length;
			foreach (var sceneName in sceneGroup.AllSceneNames) AddScene(sceneName, progressWeight);
		}

		#endregion

		#endregion

		#region Bonuses

		private void AddBonusScenes()
		{
			var progressWeight = totalBonusProgress / bonusScenes.AllSceneNames.Length;
			foreach (var sceneName in bonusScenes.AllSceneNames) AddScene(sceneName, progressWeight);
		}
		#endregion

		private void AddScene(string sceneName, float progressWeight)
		{
            scenesNames.Add(sceneName);
			progressWeights.Add(progressWeight);
		}
	}
}
