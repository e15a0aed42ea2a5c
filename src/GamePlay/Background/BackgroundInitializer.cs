/*
 * Chooses which BackgroundController objects the MultipleBackgroundsController on this GameObject
 * receives, based on the current GameSetting's mode and story id, and passes them on during Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.GamePlay.Background
{
    [RequireComponent(typeof(MultipleBackgroundsController))]
    public class BackgroundInitializer : MonoBehaviour
    {
        [Header("Tutorial mode")]
        [SerializeField]
        private BackgroundController tutorialModeBackground;

        [Header("Endless mode")]
        [SerializeField]
        private List<BackgroundController> endlessModeBackgrounds;

        void Awake()
        {
            InitializeMultipleBackgroundsController();
        }

        void InitializeMultipleBackgroundsController()
        {
            GetComponent<MultipleBackgroundsController>().Initialize(GetBackgroundsList());
        }

        List<BackgroundController> GetBackgroundsList()
        {
            List<BackgroundController> result = null;
            
            // In Story and Test mode the story id indexes the endless-mode list directly, so an
            // out-of-range id throws there.
            int storyId = GameSetting.CurrentSetting.StoryId;

            CheckStoryId(storyId);

            switch (GameSetting.CurrentSetting.GameMode)
            {
                // Tutorial uses the single tutorial background. Story and Test each wrap one
                // endless background chosen by story id, so id 2 picks the third entry. Endless
                // passes the serialized list itself, not a copy.
                case GameMode.Tutorial:
                    result = new List<BackgroundController>() {tutorialModeBackground};
                    break;

                case GameMode.Story:
                    result = new List<BackgroundController>() {endlessModeBackgrounds[storyId]};
                    break;

                case GameMode.Endless:
                    result = endlessModeBackgrounds;
                    break;

                case GameMode.Test:
                    result = new List<BackgroundController>() {endlessModeBackgrounds[storyId]};
                    break;

                // Any mode not listed throws, so a new GameMode value must be handled here.
                default:
                    throw new Exception("BackgroundInitializer does not cover all GameMode.");
            }

            return result;
        }

        void CheckStoryId(int id)
        {
        }
    }
}
