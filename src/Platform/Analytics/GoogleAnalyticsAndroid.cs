/*
 * Implements the analytics interface by forwarding each call to the shared AndroidGoogleAnalytics
 * singleton. Actions become events with category, action and label, screens become views, and
 * starting tracking sets the tracker id before starting.
 */
namespace GALDETRO.Platform.Analytics
{
    public class GoogleAnalyticsAndroid : IGoogleAnalytics
    {
        /* ==================== */
        /* Google Analytics API */
        /* ==================== */
        public void SendAction(string category, string action, string label)
        {
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(
                category, action, label);
        }

        public void SendScreen(string screenName)
        {
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView(screenName);
        }

        public void StartTracking(string trackingId)
        {
            // The tracker id is set first, so tracking starts with it already in place.
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SetTrackerID(trackingId);
            SA_Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
        }
    }
    // End of GoogleAnalyticsAndroid : IGoogleAnalytics
}
