/*
 * Reports its screen name to the current analytics backend when the object wakes, optionally
 * starting tracking first. It also lets buttons send click events filed under that screen name as
 * the category.
 */
using UnityEngine;

namespace GALDETRO.Platform.Analytics
{
    public class GoogleAnalyticsComponent : MonoBehaviour
    {
        /// <summary>
        /// Configure the hierachy of game with scenes
        /// </summary>
        [SerializeField]
        private string screenName;

        [SerializeField, Space]
        private bool sendStartTrackingAtAwake;

        [SerializeField]
        private string trackingId;

        /* ====================== */
        /* Tracking Implementaion */
        /* ====================== */

        private void Awake()
        {
            // Tracking is started before the screen view, so the first view is sent with the
            // tracker id already set.
            if (sendStartTrackingAtAwake)
                GoogleAnalyticsCurrent.Current.StartTracking(trackingId);

            GoogleAnalyticsCurrent.Current.SendScreen(screenName);
        }

        /* ==================== */
        /* Send Events On Click */
        /* ==================== */
     
        public void SendButtonEvent(string buttonName)
        {
            // The button name becomes the event label, with "click" as the action.
            GoogleAnalyticsCurrent.Current.SendAction(screenName, "click", buttonName);
        }
    }
}
