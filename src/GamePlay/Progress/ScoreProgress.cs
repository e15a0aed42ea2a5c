/*
 * Adds up a float score from distance updates, coin hits and destroyed obstacles, each weighted by
 * an inspector value, and exposes it truncated. FinalScore adds the player prototype's bonus for
 * the current level. NewHighScore is a flag that other code sets.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Progress
{
    public class ScoreProgress : MonoBehaviour
    {
        [SerializeField]
        private float scorePerDistance;
        [SerializeField]
        private float scorePerCoinHit = 1f;
        [SerializeField]
        private float scorePerOstacleDestroyed = 1f;

        float score = 0;
        bool newHighScore = false;

        public int Score
        {
            get
            {
                return (int)score;
            }
        }
        /// <summary>
        /// Final score that will also be added with pet bonus score.
        /// This value will change depends on pet type and level
        /// Call this value at deadscreen
        /// </summary>
        public int FinalScore
        {
            get
            {
                int playerLevel = GameSetting.CurrentSetting.PlayerLevel;
                return GameSetting.CurrentSetting.PlayerPrototype.GetBonusScore((int)score, playerLevel) + Score;
            }
        }

        public bool NewHighScore
        {
            get
            {
                return newHighScore;
            }
            set
            {
                newHighScore = value;
            }
        }

        public void OnUpdateDistance(GaldetroEventParameter p)
        {
            // Adds the reported distance times scorePerDistance; for example, 0.5 at 10 adds 5.
            AddScore(p.Float * scorePerDistance);
        }
        public void OnHitCoin(GaldetroEventParameter p)
        {
            // The coin's own value is ignored; each hit adds the same fixed amount.
            AddScore(scorePerCoinHit);
        }

        public void OnObstacleDestroyed()
        {
            AddScore(scorePerOstacleDestroyed);
        }

        private void AddScore(float amount)
        {
            score += amount;
        }
    }
}
