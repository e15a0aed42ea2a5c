/*
 * Stores whether the tutorial was passed as 1 or 0 in PlayerPrefs. The single instance is created
 * on first access and writes false when no value was saved.
 */
using UnityEngine;

namespace GALDETRO.PlayerProgress
{
    public class TutorialProgress
    {
        private const string PassedTutorialKey = "TutotorialProgress_Passed";

        private TutorialProgress()
        {
            if (!LoadData())
            {
                CreateData();
                SaveData();
            }
        }

        private static TutorialProgress instance = null;
        public static TutorialProgress Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new TutorialProgress();
                }
                return instance;
            }
        }

        public bool Passed { get; private set; }

        /// <summary>
        /// Nothing in this class sets the flag back to false, so once saved as 1 it stays 1.
        /// </summary>
        public void SetPassed()
        {
            Passed = true;
            SaveData();
        }

        private bool LoadData()
        {
            if (!PlayerPrefs.HasKey(PassedTutorialKey))
            {
                return false;
            }

            // Any stored value other than 1 reads as not passed.
            Passed = PlayerPrefs.GetInt(PassedTutorialKey, 0) == 1;
            return true;
        }
        private void CreateData()
        {
            Passed = false;
        }

        private void SaveData()
        {
            PlayerPrefs.SetInt(PassedTutorialKey, Passed ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
