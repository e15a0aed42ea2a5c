/*
 * Starts story mode for the map chosen in the shared selection controller, or shows a popup
 * message instead when nothing is selected.
 */
using UnityEngine;

namespace GALDETRO.MainMenu
{
    public class PlayStoryButtonController : MonoBehaviour
    {
        [SerializeField]
        private MapSelectionController mapSelectionController;

        [SerializeField]
        private GamePlayLauncher gamePlayLauncher;

        [SerializeField]
        private string noMapSelectedMessage;

        [SerializeField]
        private Color noMapSelectedMessageColor;

        public void OnClick()
        {
            int map = mapSelectionController.SelectedMap;

            // A negative value means no selection, such as the controller's initial -1 or the -1
            // it sets when no further story remains.
            if (map < 0)
            {
                SmallPopupController.Current.ShowMessage(noMapSelectedMessage, noMapSelectedMessageColor);
                return;
            }

            gamePlayLauncher.StartLaunchingStoryMode(map);
        }
    }
}
