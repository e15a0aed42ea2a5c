/*
 * Submits the saved high score to the current platform leaderboard and raises a success or failure
 * event from the callback's result.
 */
using GALDETRO.PlayerProgress;
using UnityEngine.Events;
using UnityEngine;

namespace GALDETRO.GamePlay
{
	public class SubmitHighScore : MonoBehaviour
	{
		[SerializeField] private UnityEvent successEvent = new UnityEvent();
		[SerializeField] private UnityEvent failureEvent = new UnityEvent(); 
		
		public void OnSubmitHighScore()
		{
			// Nothing is submitted, and neither event fires, until every story is finished.
			if (!StoryProgress.Instance.FinishedAllStories) return;
			var leaderboard = Platform.Leaderboard.GetCurrentLeaderboard.CurrentLeaderboard();
			var highScore = GameResultProgress.Instance.HighScore;
			leaderboard.SubmitScore(highScore, success =>
			{
				if (success)
				{
					successEvent.Invoke();
				}
				else
				{
					failureEvent.Invoke();
				}
			});
		}
	}
}
