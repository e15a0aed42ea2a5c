/*
 * Editor leaderboard backend: logs each request and reports success at once, calling the callback
 * synchronously, so the callback must not be null.
 */
using UnityEngine;
using System;

namespace GALDETRO.Platform.Leaderboard
{
    public class UniyEditorLeaderboard : ILeaderboard
    {
        public void ShowLeaderboard(Action<bool> finishCallback)
        {
            Debug.Log("Showed leaderboard");
            finishCallback(true);
        }

        public void SubmitScore(int score, Action<bool> finishCallback)
        {
            Debug.Log("Submitted score: " + score);
            finishCallback(true);
        }
    }
}
