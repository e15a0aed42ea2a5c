/*
 * Tracks which story ids the player has finished and saves them to PlayerPrefs as a count plus one
 * indexed key per id. The single instance loads the saved list on first access, or starts empty
 * and saves that. FinishStory appends ids not seen before and saves; ApplyPreset replaces the list
 * from a StoryProgressPreset. Queries report whether an id is finished, whether all stories are
 * finished and the highest finished id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.PlayerProgress
{
    using PresetData;

    public class StoryProgress
    {
        /// <summary>
        /// FinishedAllStories compares only the count against this, so any five distinct ids
        /// complete the set whatever their values.
        /// </summary>
        public const int TotalStories = 5;

        private const string NumberOfFinishedStoriesKey = "StoryProgress_NumberOfFinishedStoriesKey";
        private const string FinishedStoryIdKey = "StoryProgress_FinishedStoryId";

        private List<int> finishedStories;

        private StoryProgress()
        {
            if (!LoadData())
            {
                CreateNewData();
                SaveData();
            }
        }

        private static StoryProgress instance = null;
        public static StoryProgress Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }

                instance = new StoryProgress();
                return instance;
            }
            private set => instance = value;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored list through it.
        /// </summary>
        public int[] FinishedStories => finishedStories.ToArray();
        public bool FinishedAllStories => finishedStories.Count == TotalStories;
        /// <summary>
        /// Gives -1 when nothing is finished, otherwise the largest id: {2, 0, 4} gives 4.
        /// </summary>
        public int FurthestStoryFinished
        {
            get
            {
                if (finishedStories.Count == 0)
                {
                    return -1;
                }

                int maximum = 0;

                foreach(var number in finishedStories)
                {
                    if(number > maximum)
                    {
                        maximum = number;
                    }
                }
                return maximum;
            }
        }

        /// <summary>
        /// An id that is already finished is ignored and nothing is saved, so the list never gains
        /// a duplicate this way.
        /// </summary>
        public void FinishStory(int storyId)
        {
            if (!finishedStories.Contains(storyId))
            {
                finishedStories.Add(storyId);
                SaveData();
            }
        }

        /// <summary>
        /// Copies the preset's ids as they are, without removing duplicates, and saves.
        /// </summary>
        public void ApplyPreset(StoryProgressPreset preset)
        {
            finishedStories.Clear();
            finishedStories.AddRange(preset.finishedStories);
            SaveData();
        }

        public bool IsStoryFinished(int storyId)
        {
            return finishedStories.Contains(storyId);
        }

        //======================================

        private bool LoadData()
        {
            // Whether the count key is present decides whether saved data exists.
            if (!PlayerPrefs.HasKey(NumberOfFinishedStoriesKey))
            {
                return false;
            }

            int numberOfFinishedStories = PlayerPrefs.GetInt(NumberOfFinishedStoriesKey);

            finishedStories = new List<int>();
            for (int index = 0; index < numberOfFinishedStories; index++)
            {
                int storyNumber = PlayerPrefs.GetInt($"{FinishedStoryIdKey}{index}");
                finishedStories.Add(storyNumber);
            }

            return true;
        }

        private void CreateNewData()
        {
            finishedStories = new List<int>();
        }

        private void SaveData()
        {
            PlayerPrefs.SetInt(NumberOfFinishedStoriesKey, finishedStories.Count);

            // Keys left from a longer earlier list remain but are never read, because loading
            // stops at the saved count.
            for (int index = 0; index < finishedStories.Count; index++)
            {
                PlayerPrefs.SetInt($"{FinishedStoryIdKey}{index}", finishedStories[index]);
            }

            PlayerPrefs.Save();
        }

        //======================================

        public void TEST_FinishAll()
        {
            // Replaces the list with ids 0 to TotalStories - 1 and saves, which makes
            // FinishedAllStories true.
            finishedStories.Clear();

            for (int index = 0; index < TotalStories; index++)
            {
                finishedStories.Add(index);
            }
            SaveData();
        }
    }
}
