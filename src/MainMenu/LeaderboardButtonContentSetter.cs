/*
 * Makes the leaderboard button clickable only once the player has finished all stories, checked
 * again each time content is set.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.PlayerProgress;

namespace GALDETRO.MainMenu
{
    public class LeaderboardButtonContentSetter : GALDETRO.UI.ContentSetter
    {
        [SerializeField]
        private Button leaderboardButton;

        protected override void OnSetContent()
        {
            bool unlockLeaderboard = StoryProgress.Instance.FinishedAllStories;
            leaderboardButton.interactable = unlockLeaderboard;
        }
    }
}
