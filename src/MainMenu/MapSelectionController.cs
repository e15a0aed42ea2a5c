/*
 * Holds the story map currently selected in the menu, shared by the map buttons and the play
 * button, and asks the content refresher to redraw when it changes. SetInitialSelectedMap runs its
 * choice at most once: it picks the stage after the furthest finished story, or -1 (no selection)
 * when that would be past the last story.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.MainMenu
{
    public class MapSelectionController : MonoBehaviour
    {
        [SerializeField]
        private GALDETRO.UI.ContentRefresher contentRefresher;

        private int selectedMap = -1;
        /// <summary>
        /// Becomes true after the first SetInitialSelectedMap call, so later calls keep whatever
        /// the player has selected since.
        /// </summary>
        private bool setFlag = false;

        /* ========================================================= */
        /* On we have no selected map, select the next stage can go. */
        /* ========================================================= */
        public void SetInitialSelectedMap()
        {
            if (setFlag)
                return;

            // Example with 5 stories: furthest finished 2 selects 3; furthest finished 4 gives 5,
            // which is not below 5, so the selection becomes -1.
            if (GALDETRO.PlayerProgress.StoryProgress.Instance.FurthestStoryFinished + 1 < GALDETRO.PlayerProgress.StoryProgress.TotalStories)
                selectedMap = GALDETRO.PlayerProgress.StoryProgress.Instance.FurthestStoryFinished + 1;
            else
                selectedMap = (-1);

            setFlag = true;
        }

        public int SelectedMap
        {
            get {
                return selectedMap;
            }

            private set
            {
                selectedMap = value;
            }
        }

        /// <summary>
        /// The id is stored without range checks, then content is refreshed so the map buttons can
        /// redraw their selection marks.
        /// </summary>
        public void SetSelectedMap(int mapId)
        {
            SelectedMap = mapId;

            contentRefresher.Refresh();
        }
    }
}
