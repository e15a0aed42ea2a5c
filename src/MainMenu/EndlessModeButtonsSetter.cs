/*
 * Shows either a usable endless button or a separate locked object, depending on whether story
 * progress reports all stories finished.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.MainMenu
{
    public class EndlessModeButtonsSetter : GALDETRO.UI.ContentSetter
    {
        ///
        /// Normal Endless Button is actictive when all stages ar already finished.
        /// Locked ---------------------------------------- is the other reverse.
        ///
        [SerializeField]
        private Button endlessButton;

        [SerializeField]
        private GameObject lockedEndlessButton;

        protected override void OnSetContent()
        {
            // The two states are exact opposites: the real button is interactable only while the
            // locked object is hidden.
            if (GALDETRO.PlayerProgress.StoryProgress.Instance.FinishedAllStories)
            {
                endlessButton.interactable = true;
                lockedEndlessButton.SetActive(false);
            }
            else
            {
                endlessButton.interactable = false;
                lockedEndlessButton.SetActive(true);
            }
        }
    }
}
