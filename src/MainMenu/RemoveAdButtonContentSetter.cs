/*
 * Keeps the remove-ads button clickable only while ads are still enabled, so it becomes inactive
 * once ads have been removed.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.Platform.Ads;

namespace GALDETRO.MainMenu
{
    [RequireComponent(typeof(Button))]
    public class RemoveAdButtonContentSetter : GALDETRO.UI.ContentSetter
    {
        protected override void OnSetContent()
        {
            Button button = GetComponent<Button>();
            button.interactable = AdSetting.Instance.AdsEnable;
        }
    }
}
