// Stand-in for the Android-native plugin (Google Analytics): not the plugin, not Google Analytics,
// and not the real product. Sends nothing; logs each call with Debug.Log.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void SetTrackerID(string trackerId)
    {
        Debug.Log("Analytics: tracker " + trackerId);
    }

    public void StartTracking()
    {
        Debug.Log("Analytics: tracking started");
    }

    public void SendView(string screenName)
    {
        Debug.Log("Analytics: view " + screenName);
    }

    public void SendEvent(string category, string action, string label)
    {
        Debug.Log("Analytics: event " + category + " / " + action + " / " + label);
    }
}
