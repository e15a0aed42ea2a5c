/*
 * Shows the menu background sprite for the current character prototype.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.PlayerProgress;

namespace GALDETRO.MainMenu
{
    public class BackgroundImageSetter : GALDETRO.UI.ContentSetter
    {
        [SerializeField]
        private Image backgroundImage;

        [SerializeField]
        private Sprite[] backgroundList;

        protected override void OnSetContent()
        {
            // The prototype id is used directly as an index, so backgroundList needs one sprite
            // per prototype, in id order.
            backgroundImage.sprite = backgroundList[CharacterProgress.Instance.CurrentPrototypeId];
        }
    }
}
