/*
 * Sets the text to the run's score and makes the number animator count from that score up to the
 * final score.
 */
using GALDETRO.GamePlay.Progress;
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.UI;

namespace GALDETRO.GamePlay.UI.GameOverPanel
{
	/// <summary>
	/// Score setter
	/// </summary>
	public class ScoreSetter : ContentSetter
	{
		[SerializeField] private ScoreProgress scoreProgress;

		protected override void OnSetContent()
		{
			var text    = GetComponent<Text>();
			var animator = GetComponent<NumberTextAnimator>();
			var current = scoreProgress.Score;
			var final   = scoreProgress.FinalScore;
			
			text.text = current.ToString();
			animator.From = current;
			animator.To = final;
		}
	}
}
