/*
 * Analytics calls the game makes: start tracking with an id, then send screens and actions.
 */
namespace GALDETRO.Platform.Analytics
{
    public interface IGoogleAnalytics
    {
        void SendAction(string category, string action, string label);
        void SendScreen(string screenName);
        void StartTracking(string trackingId);
    }
}
