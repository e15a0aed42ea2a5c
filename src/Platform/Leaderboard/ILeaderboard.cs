/*
 * Shows the leaderboard or submits a score, each answering through a bool callback.
 */
using System;

namespace GALDETRO.Platform.Leaderboard
{
    public interface ILeaderboard
    {
        void ShowLeaderboard(Action<bool> finishCallback);
        void SubmitScore(int score, Action<bool> finishCallback);
    }
}
