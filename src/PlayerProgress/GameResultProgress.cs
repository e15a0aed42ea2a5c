/*
 * Keeps the high score in memory and in PlayerPrefs, in one instance created on first access that
 * starts at 0 when no score was saved.
 */
using UnityEngine;

namespace GALDETRO.PlayerProgress
{
    public class GameResultProgress
    {
        private const string HighScoreKey = "GameResultProgress_HighScore";

        private int highScore;

        private GameResultProgress()
        {
            if (!LoadData())
            {
                CreateNewData();
                SaveData();
            }
        }

        private static GameResultProgress current = null;
        public static GameResultProgress Instance
        {
            get {
                if(current == null)
                {
                    current = new GameResultProgress();
                }
                return current;
            }
            // The setter is public, so callers can swap in another instance; the getter only
            // builds a new one when the field is null.
            set => current = value;
        }

        public int HighScore
        {
            get => highScore;
            private set => highScore = value;
        }

        private void SaveData()
        {
            PlayerPrefs.SetInt(HighScoreKey, HighScore);
        }

        private bool LoadData()
        {
            if (!PlayerPrefs.HasKey(HighScoreKey))
            {
                return false;
            }

            HighScore = PlayerPrefs.GetInt(HighScoreKey);
            return true;
        }

        private void CreateNewData()
        {
            HighScore = 0;
        }


        /// <summary>
        /// Stores the value as given without comparing it to the current high score, so the caller
        /// decides whether it is higher.
        /// </summary>
        public void SetNewHighScore(int newHighScore)
        {
            HighScore = newHighScore;
            SaveData();
        }

    }
}
