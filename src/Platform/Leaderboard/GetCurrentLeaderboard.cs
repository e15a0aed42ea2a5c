/*
 * Returns a new Google leaderboard object on each call, so no stored callback or score is shared
 * between calls.
 */
namespace GALDETRO.Platform.Leaderboard
{
    public static class GetCurrentLeaderboard
    {
        /* ================== */
        /* Get Leader Current */
        /* ================== */

        public static ILeaderboard CurrentLeaderboard()
        {
            return new GoogleLeaderboard();
        }
    }
}
