/*
 * Gives the analytics backend in use, creating it lazily on first access and reusing it
 * afterwards; the selection below creates the Android implementation.
 */
using UnityEngine;

namespace GALDETRO.Platform.Analytics
{
    public class GoogleAnalyticsCurrent
    {
        static IGoogleAnalytics iGoogleAnalytics = null;

        public static IGoogleAnalytics Current
        {
            get
            {
                if (iGoogleAnalytics == null)
                    GetCurrentGoogleAnalytics();

                return iGoogleAnalytics;
            }
        }

        /* ==================== */
        /* Getting and Fallback */
        /* ==================== */
        static void GetCurrentGoogleAnalytics()
        {
            iGoogleAnalytics = new GoogleAnalyticsAndroid();
        }
    }
}
