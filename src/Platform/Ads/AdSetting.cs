using System;
using UnityEngine;

namespace GALDETRO.Platform.Ads
{
    public class AdSetting
    {
        private const string AdsEnableKey = "AdsEnable";

        /// <summary>
        /// Setting Static Save Variable.
        /// </summary>
        #region

        private AdSetting()
        {
            if (!LoadSetting())
            {
                CreateSetting();
                SaveSetting();
            }
        }

        private static AdSetting instance = null;
        public static AdSetting Instance
        {
            get
            {
                if (AdSetting.instance == null)
                    AdSetting.instance = new AdSetting();

                return AdSetting.instance;
            }
        }

        private bool adsEnable = true;
        /// <summary>
        /// Game Architecture for must unlock.
        /// If game haven't been unlocked, it will show Ad.
        /// </summary>
        public bool AdsEnable
        {
            get { return adsEnable; }
            private set { adsEnable = value; }
        }
        #endregion

        /// <summary>
        /// Disable Ad.
        /// </summary>
        public void DisableAds()
        {
            this.AdsEnable = false;
            SaveSetting();
        }

        /// <summary>
        /// All Boolean controled by playerprefs, 0 or 1.
        /// </summary>
        /// <returns></returns>
        private bool LoadSetting()
        {
            if (!PlayerPrefs.HasKey(AdsEnableKey)) { return false; }

            AdsEnable = PlayerPrefs.GetInt(AdsEnableKey) == 1;

            return true;
        }

        private void CreateSetting()
        {
            AdsEnable = true;
        }

        private void SaveSetting()
        {
            PlayerPrefs.SetInt(AdsEnableKey, this.AdsEnable ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
