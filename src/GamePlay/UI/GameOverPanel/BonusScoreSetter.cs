/*
 * Shows the bonus part of the score and sets it as the number animator's start value; FinalScore
 * 1200 with Score 1000 gives 200.
 */
using GALDETRO.GamePlay.Progress;
using GALDETRO.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.GamePlay.UI.GameOverPanel
{
	public class BonusScoreSetter : ContentSetter
	{
		[SerializeField] private ScoreProgress scoreProgress;

		protected override void OnSetContent()
		{
			var bonusScore = scoreProgress.FinalScore - scoreProgress.Score;
			GetComponent<Text>().text = bonusScore.ToString();
			GetComponent<NumberTextAnimator>().From = bonusScore;
		}

	}
}
