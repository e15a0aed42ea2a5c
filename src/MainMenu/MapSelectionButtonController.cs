/*
 * Drives one story-map button. It disables maps whose previous story is unfinished and shows the
 * selection mark when the shared MapSelectionController has this mapId selected. It also swaps the
 * connection sprite to show whether this map's own story is finished. A tap selects the map
 * through the controller, which triggers a content refresh. A second tap within doubleTapInterval
 * seconds launches story mode for the selected map.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.MainMenu
{
    public class MapSelectionButtonController : GALDETRO.UI.ContentSetter
    {
        [SerializeField]
        private MapSelectionController mapSelectionController;

        [SerializeField, Space]
        private int mapId;

        [SerializeField, Space]
        private Button button;

        [SerializeField]
        private GameObject selectionMark;

        #region Set connection

        [SerializeField, Space]
        private Image imageConnection;

        [SerializeField]
        private Sprite spriteActiveConnection, spriteInactiveConnection;

        #endregion

        #region double tap to launch

        [SerializeField]
        private GamePlayLauncher gamePlayLauncher;

        /// <summary>
        /// Maximum number of seconds between two taps, measured with Time.time, for them to count
        /// as a double tap.
        /// </summary>
        [SerializeField, Header("Double tap to launch")]
        private float doubleTapInterval = 0.01f;

        /// <summary>
        /// Time.time of the previous tap. It starts at 0, so a first tap within doubleTapInterval
        /// of startup already counts as a double tap.
        /// </summary>
        private float lastTapTime;

        #endregion

        #region Setting content part

        /* ======================================================================================= */
        /* Use map selection controller to check if correct map ID is selected to setting content */
        /* ======================================================================================= */

        private bool Selectable()
        {
            // Map 0 is always open; any other map opens once the story with the previous id is
            // finished, for example map 3 needs story 2.
            if (mapId == 0)
                return true;

            return 
                GALDETRO.PlayerProgress.StoryProgress.Instance.IsStoryFinished(mapId - 1);
        }

        ///
        /// Set Stage Connections
        /// 
        private void SetConnection(bool active)
        {
            // The connection image is optional, so a button without one simply skips this step.
            if (imageConnection == null)
                return;

            if (active)
                imageConnection.sprite = spriteActiveConnection;
            else
                imageConnection.sprite = spriteInactiveConnection;
        }

        protected override void OnSetContent()
        {
            // A locked map never shows the selection mark or an active connection, even if the
            // controller currently has its id selected.
            if (Selectable() == false)
            {
                selectionMark.SetActive(false);
                SetConnection(false);

                button.interactable = false;
                return;
            }

            selectionMark.SetActive(mapSelectionController.SelectedMap == mapId);
            // The connection shows this map's own story as finished, while selectability above
            // depends on the previous one.
            SetConnection(GALDETRO.PlayerProgress.StoryProgress.Instance.IsStoryFinished(mapId));

            button.interactable = true;
        }

        #endregion

        /* ================= */
        /* Event from Button */
        /* ================= */
        public void OnClick()
        {
            float presentTime = Time.time;
            // Example: taps at 5.00 and 5.20 with an interval of 0.3 give elapsed 0.20, so the
            // second tap launches; with an interval of 0.1 it only selects again.
            float elapsed = presentTime - lastTapTime;
            // The time is stored before branching, so a third quick tap is measured against the
            // second, not the first.
            lastTapTime = presentTime;

            if (elapsed <= doubleTapInterval)
            {
                // Double tap detected = laucnch game
                LaunchGamePlay();
            }
            else
            {
                // Select the button
                mapSelectionController.SetSelectedMap(mapId);
            }
        }

        private void LaunchGamePlay()
        {
            // Launches whatever the controller has selected, which after the first tap of a double
            // tap is this button's mapId.
            int map = mapSelectionController.SelectedMap;

            gamePlayLauncher.StartLaunchingStoryMode(map);
        }
    }
}
