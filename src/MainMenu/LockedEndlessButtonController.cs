/*
 * Tapping the locked endless button shows the configured text, in the configured color, through
 * the shared small popup.
 */
using UnityEngine;

namespace GALDETRO.MainMenu
{
    public class LockedEndlessButtonController : MonoBehaviour
    {
        [SerializeField]
        private string displayText;

        [SerializeField]
        private Color color;

        /// <summary>
        ///  Event when click the button.
        /// </summary>
        public void OnClick()
        {
            SmallPopupController.Current.ShowMessage(displayText, color);
        }
    }
}
