/*
 * Ends a story run when the finish item is reached. It flags the hit on the game controller and
 * records the current story as finished right away, but calls EndGame only after timeBeforeEndGame
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GALDETRO.PlayerProgress;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class FinishStoryItemController : MonoBehaviour
    {
        [SerializeField]
        private float timeBeforeEndGame = 3.0f;

        public void EndGame()
        {
            GameController.Current.HitFinishItem = true;
            SaveStoryProgress();
            StartCoroutine(WaitToEndGame());
        }

        private IEnumerator WaitToEndGame()
        {
            // WaitForSeconds counts scaled time, so a time scale of zero delays the end.
            yield return new WaitForSeconds(timeBeforeEndGame);
            GameController.Current.EndGame();
        }
        private void SaveStoryProgress()
        {
            int storyId = GameSetting.CurrentSetting.StoryId;
            StoryProgress.Instance.FinishStory(storyId);
        }
    }
}
