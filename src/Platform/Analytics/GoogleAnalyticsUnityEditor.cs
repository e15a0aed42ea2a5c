/*
 * Implements the analytics interface by writing each call and its arguments to the Unity console
 * instead of sending anything.
 */
using UnityEngine;

namespace GALDETRO.Platform.Analytics
{
    public class GoogleAnalyticsUnityEditor : IGoogleAnalytics
    {
        public void SendAction(string category, string action, string label)
        {
            Debug.Log(
                "GoogleAnalyticsUnityEditor.SendAction: " + category + "," + action + "," + label);
        }

        public void SendScreen(string screenName)
        {
            Debug.Log("GoogleAnalyticsUnityEditor.SendScreen: " + screenName);
        }

        public void StartTracking(string trackingId)
        {
            Debug.Log("GoogleAnalyticsUnityEditor.StartTracking: " + trackingId);
        }
    }
}
