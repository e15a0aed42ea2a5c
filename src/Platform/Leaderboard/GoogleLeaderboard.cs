/*
 * Shows the leaderboard or submits a score through Google Play, connecting first when not yet
 * connected. Each public call stores its finish callback, and its score if it has one. When a
 * connection is needed, it records the private step to run in actionAfterConnect, subscribes to
 * the connection result and runs that step once the state reports connected. Every path ends in
 * FinishSuccess or FinishFail, which pass true or false to the stored callback if there is one.
 */
using System;
using UnityEngine;

namespace GALDETRO.Platform.Leaderboard
{
    public class GoogleLeaderboard : ILeaderboard
    {
        private int score;
        /// <summary>
        /// Holds only the latest caller's callback; a second call on the same instance replaces it.
        /// </summary>
        private Action<bool> finishCallback;
        private Action actionAfterConnect;

        public void ShowLeaderboard(Action<bool> finishCallback)
        {
            this.finishCallback = finishCallback;

            if (!Connected())
            {
                // The private overload is stored as the step to run once the connection succeeds.
                actionAfterConnect = ShowLeaderboard;
                Connect();
            }
            else
            {
                ShowLeaderboard();
            }
        }

        public void SubmitScore(int score, Action<bool> finishCallback)
        {
            this.finishCallback = finishCallback;
            this.score = score;

            if (!Connected())
            {
                actionAfterConnect = SubmitScore;
                Connect();
            }
            else
            {
                SubmitScore();
            }
        }

        private bool Connected()
        {
            return
                (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED);
        }

        private void Connect()
        {
            // Subscribes before calling Connect so that the result event reaches this instance.
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }

        private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
        {
            // Unsubscribes first, so this instance reacts to a single connection result only.
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

            // Success is judged by the connection state after the result, not by the result object
            // itself.
            if (!Connected())
                FinishFail();
            else
                actionAfterConnect();
        }

        /* Show Leaderboard*/
        private void ShowLeaderboard()
        {
            SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoard("leaderboard_stickman_revenge_shadow_run");
            // Success is reported as soon as the show request is made; no outcome of the display
            // is awaited.
            FinishSuccess();
        }

        /* Submit Score */
        private void SubmitScore()
        {
            // Subscribes before submitting, and the handler unsubscribes on the first result it
            // receives.
            GooglePlayManager.ActionScoreSubmited += GooglePlayManager_ActionScoreSubmited;
            SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_stickman_revenge_shadow_run", score);
        }

        private void GooglePlayManager_ActionScoreSubmited(GP_LeaderboardResult result)
        {
            GooglePlayManager.ActionScoreSubmited -= GooglePlayManager_ActionScoreSubmited;

            if (!result.IsSucceeded)
                FinishFail();
            else
                FinishSuccess();
        }

        /* ============= */
        /* Finish States */
        /* ============= */
        private void FinishSuccess()
        {
            if (finishCallback != null)
                finishCallback(true);
        }

        private void FinishFail()
        {
            if (finishCallback != null)
                finishCallback(false);
        }
    }
}
