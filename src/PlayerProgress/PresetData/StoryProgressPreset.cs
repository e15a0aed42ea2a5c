/*
 * Editor asset that lists finished story ids. Its inspector context menu items push the list into
 * StoryProgress, fill it with indexes, or copy the current saved list into it.
 */
using System.Collections.Generic;
using UnityEngine;


namespace GALDETRO.PlayerProgress.PresetData
{
    [CreateAssetMenu(menuName = "Progress preset/StoryProgressPreset")]
    public class StoryProgressPreset : ScriptableObject
    {
        [SerializeField]
        public List<int> finishedStories = new List<int>();

        //============================================================

        [ContextMenu("Apply")]
        private void Apply()
        {
            // Replaces the live story progress with this list and saves it.
            StoryProgress.Instance.ApplyPreset(this);
        }

        [ContextMenu("Auto fill")]
        private void AutoFill()
        {
            // Keeps the list's length and overwrites each entry with its index, so three entries
            // become 0, 1, 2.
            for(int i = 0; i < finishedStories.Count; i++)
            {
                finishedStories[i] = i;
            }
        }

        [ContextMenu("Get from StoryProgress")]
        private void GetFromStoryProgress()
        {
            // Copies a snapshot, so later progress changes do not alter this list.
            finishedStories = new List<int>(StoryProgress.Instance.FinishedStories);
        }
    }
}
