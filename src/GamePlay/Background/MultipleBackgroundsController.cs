/*
 * Switches among several background controllers so that only one is active, and points a shared
 * BackgroundFollower at it. Initialize must be called first: it takes the list, initializes the
 * list together with the white and sky backgrounds, and activates index 0. Each later switch
 * deactivates the previous background before activating the new one. The white and sky backgrounds
 * leave CurrentBackgroundId at the last list index used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


namespace GALDETRO.GamePlay.Background
{
    public class MultipleBackgroundsController : MonoBehaviour
    {
        [SerializeField]
        [Space]
        private BackgroundFollower backgroundFollower;

        [SerializeField]
        [Space]
        [Header("Special backgrounds")]
        private BackgroundController whiteBackground;
        [SerializeField]
        private BackgroundController skyBackground;

        private BackgroundController currentBackground;
        /// <summary>
        /// Stays -1 until the first switch, and only switches by list index update it.
        /// </summary>
        private int currentBackgroundId = -1;

        private List<BackgroundController> backgrounds = new List<BackgroundController>();

        /// <summary>
        /// Dependency injection
        /// </summary>
        public void Initialize(List<BackgroundController> backgrounds)
        {
            this.backgrounds = backgrounds;
            InitializeBackgrounds();
            SetInitialBackground();
        }
        private void InitializeBackgrounds()
        {
            whiteBackground.Initialize();
            skyBackground.Initialize();

            for (int i = 0; i < backgrounds.Count; i++)
            {
                backgrounds[i].Initialize();
            }
        }
        private void SetInitialBackground()
        {
            ChangeBackgroundById(0);
        }

        public int CurrentBackgroundId
        {
            get
            {
                return currentBackgroundId;
            }
            private set
            {
                currentBackgroundId = value;
            }
        }

        public void ChangeBackgroundById(int id)
        {
            ChangeBackground(backgrounds[id]);
            CurrentBackgroundId = id;
        }
        public void ChangeBackgroundToNextRandom()
        {
            ChangeBackgroundById(GetNextRandomBackgroundId());
        }

        public void ChangeToWhiteBackground()
        {
            ChangeBackground(whiteBackground);
        }
        public void ChangeToSkyBackground()
        {
            ChangeBackground(skyBackground);
        }

        public int GetNextRandomBackgroundId()
        {
            // With a single background no other index exists, so the redraw loop below could never
            // end.
            if (backgrounds.Count == 1)
                return 0;

            int newBackgroundId = Random.Range(0, backgrounds.Count);

            // Draws again until the index differs from the current one. For example, with 3
            // backgrounds and current 1, only 0 or 2 can be returned.
            while (newBackgroundId == currentBackgroundId)
            {
                newBackgroundId = Random.Range(0, backgrounds.Count);
            }

            return newBackgroundId;
        }

        private void ChangeBackground(BackgroundController background)
        {
            // Null only before the first switch.
            if (currentBackground != null)
            {
                currentBackground.Deactivate();
            }

            currentBackground = background;
            backgroundFollower.BackgroundController = currentBackground;
            currentBackground.Activate();
        }
    }
}
