// Stand-in for the Android-native plugin (Google Play leaderboards): not the plugin, not Google
// Play, and not the real product. Keeps the best submitted score per leaderboard name in memory
// and logs it when a leaderboard is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The outcome of a score submission.</summary>
public class GP_LeaderboardResult
{
    public GP_LeaderboardResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; private set; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };

    private readonly Dictionary<string, long> keptScores = new Dictionary<string, long>();

    /// <summary>Keeps the best score of the leaderboard and reports success through ActionScoreSubmited.</summary>
    public void SubmitScore(string leaderboardName, long score)
    {
        long kept;
        if (!keptScores.TryGetValue(leaderboardName, out kept) || score > kept)
            keptScores[leaderboardName] = score;
        ActionScoreSubmited(new GP_LeaderboardResult(true));
    }

    /// <summary>Logs "Leaderboard NAME: SCORE" (or that no score is kept).</summary>
    public void ShowLeaderBoard(string leaderboardName)
    {
        long kept;
        if (keptScores.TryGetValue(leaderboardName, out kept))
            Debug.Log("Leaderboard " + leaderboardName + ": " + kept);
        else
            Debug.Log("Leaderboard " + leaderboardName + ": no score");
    }

    /// <summary>The best score kept for the leaderboard, or 0 when none was submitted.</summary>
    public long GetKeptScore(string leaderboardName)
    {
        long kept;
        return keptScores.TryGetValue(leaderboardName, out kept) ? kept : 0;
    }
}
