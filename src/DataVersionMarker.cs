/*
 * On Awake, writes the fixed data-version string under its key in PlayerPrefs and saves at once,
 * overwriting any earlier value.
 */
using UnityEngine;

namespace GALDETRO {
    public class DataVersionMarker : MonoBehaviour
    {
        private const string DataVersionMarkerKey = "DataVersion";

        private const string CurrentVersion = "v0";

        void Awake()
        {
            SaveCurrentVersion();
        }

        void SaveCurrentVersion()
        {
            PlayerPrefs.SetString(DataVersionMarkerKey, CurrentVersion);
            PlayerPrefs.Save();
        }
    }
}
