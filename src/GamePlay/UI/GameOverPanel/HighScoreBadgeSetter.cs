/*
 * Shows the high-score badge and sets the animator's "HighScore" flag only when this run set a new
 * high score.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.UI;
using GALDETRO.GamePlay.UI.GameOverPanel;
using GALDETRO.GamePlay.Progress;
using GALDETRO.PlayerProgress;


namespace GALDETRO.GamePlay.UI.GameOverPanel
{
	public class HighScoreBadgeSetter : ContentSetter
	{
		[SerializeField] private ScoreProgress scoreProgress;
		[SerializeField] private Animator animator;
		[SerializeField] private GameObject highScoreBadgeObject;

		protected override void OnSetContent()
		{
            // NewHighScore is set by SaveGameProgress.Save, so saving must run before this content
            // is set.
            animator.SetBool("HighScore", scoreProgress.NewHighScore);
            highScoreBadgeObject.SetActive(scoreProgress.NewHighScore);
		}
	}
}
