/*
 * On click, asks the current leaderboard backend to show its leaderboard and raises the success or
 * failure event according to the boolean it reports.
 */
using UnityEngine;
using UnityEngine.Events;
using GALDETRO.Platform.Leaderboard;

namespace GALDETRO.MainMenu
{
    public class LeaderboardButtonHandler : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent
            successEvent = new UnityEvent(),
            failureEvent = new UnityEvent();

        public void OnClick()
        {
            ILeaderboard currentLeaderboard = GetCurrentLeaderboard.CurrentLeaderboard();

            // With the Google backend this callback can arrive later, after a connection attempt,
            // so the events may fire after OnClick returns.
            currentLeaderboard.ShowLeaderboard(
                    (bool success) =>
                    {
                        if (success)
                            successEvent.Invoke();
                        else
                            failureEvent.Invoke();
                    }
                );
        }
    }
}
