/*
 * Writes the finished run to the player's saved progress: it updates the high score and adds the
 * run's coins.
 */
using UnityEngine;
using GALDETRO.GamePlay.Progress;

namespace GALDETRO.GamePlay
{
	public class SaveGameProgress : MonoBehaviour
	{
		#region Scores
		[SerializeField] private ScoreProgress scoreProgress;
		private void SaveScore()
		{
			// Strictly greater, so tying the old high score leaves NewHighScore false; the
			// game-over badge later reads this flag.
			if(PlayerProgress.GameResultProgress.Instance.HighScore < scoreProgress.FinalScore)
			{
				scoreProgress.NewHighScore = true;
				PlayerProgress.GameResultProgress.Instance.SetNewHighScore(scoreProgress.FinalScore);
			}
			else scoreProgress.NewHighScore = false;
		}
		#endregion

		#region Coins

		[SerializeField] private CoinProgress coinProgress;
		
		void SaveCoins()
		{
			// Coins are kept only when the current game setting allows it.
			if (GameSetting.CurrentSetting.SaveCoins)
			{
				PlayerProgress.CoinsProgress.Instance.AddCoins(coinProgress.FinalCoins);
			}
		}

		#endregion

		/// <summary>
		/// Score must be saved before the game-over panel reads NewHighScore.
		/// </summary>
		public void Save()
		{
			SaveScore();
			SaveCoins();
		}
	}
}
