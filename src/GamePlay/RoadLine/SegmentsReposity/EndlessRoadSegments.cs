/*
 * Hands out segments from groups in rising level order: groups are bucketed by level, levels with
 * no group are skipped, and the group order inside each level is shuffled once. Each group's
 * segments are served in order, then the next group in the level, then the next level. After the
 * last level has passed, it switches for good to random picks from the level at
 * firstExtremeLevel's position onward. The cursor fields are advanced by NextIds after every
 * normal pick.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.SegmentsReposity {
    public class EndlessRoadSegments : RoadSegmentsReposity {
        /// <summary>
        /// Expressed as a group level value; LevelDictionaryToNormalizedLevelList converts it into
        /// an index into groupsByLevel.
        /// </summary>
        [SerializeField] private int firstExtremeLevel;

        [Space] [SerializeField] private List<RoadSegmentsGroup> roadSegmentsGroups = new List<RoadSegmentsGroup>();
        private int currentGroupId;
        private int currentSegmentId;
        private int currentLevel;
        private int currentGroupIdByLevel;
        /// <summary>
        /// Index into groupsByLevel where random extreme picks begin.
        /// </summary>
        private int normalizedFirstExtremeLevel;
        private bool useExtremeLevelsFlag;

        /// <summary>
        /// The outer index is the rank of a present level; the inner lists hold indices into
        /// RoadSegmentsGroups.
        /// </summary>
        private List<List<int>> groupsByLevel = new List<List<int>>();

        public List<RoadSegmentsGroup> RoadSegmentsGroups {
            get => roadSegmentsGroups;
            set => roadSegmentsGroups = value;
        }


        protected override void Initialize() {
            CheckRoadSegmentsGroups();
            BuildSegmentsGroupsByLevel();
            ShuffleGroupsInEachLevel();
            // Needs at least one group, because the first cursor reads groupsByLevel[0][0].
            LocateFirstIds();
        }
        private void CheckRoadSegmentsGroups() {
        }

        private void BuildSegmentsGroupsByLevel() {
            // Create dictionary that contain lists of RoadSegmentGroup ids by key levels
            Dictionary<int, List<int>> levelDictionary = new Dictionary<int, List<int>>();
            for (int groupId = 0; groupId < RoadSegmentsGroups.Count; groupId++) {
                AddRoadSegmentsGroupToDictionary(levelDictionary, groupId);
            }
            LevelDictionaryToNormalizedLevelList(levelDictionary);
        }
        private void AddRoadSegmentsGroupToDictionary(Dictionary<int, List<int>> levelDictionary, int id) {
            RoadSegmentsGroup group = RoadSegmentsGroups[id];
            int groupLevel = group.Level;
            if (levelDictionary.ContainsKey(groupLevel)) {
                levelDictionary[groupLevel].Add(id);
            } else {
                levelDictionary.Add(groupLevel, new List<int> {id});
            }
        }
        private void LevelDictionaryToNormalizedLevelList(Dictionary<int, List<int>> levelDictionary) {
            int allItemCount = 0, dictionaryLevel = 0;
            groupsByLevel = new List<List<int>>();
            // Scans levels 0, 1, 2… until it has found as many levels as the dictionary holds; for
            // example, levels {0, 2, 5} become [L0, L2, L5].
            while (allItemCount < levelDictionary.Count) {
                if (levelDictionary.ContainsKey(dictionaryLevel)) {
                    groupsByLevel.Add(levelDictionary[dictionaryLevel]);
                    allItemCount++;
                }
                if (dictionaryLevel == firstExtremeLevel) {
                    // Records the index of the last level present at or below firstExtremeLevel;
                    // for example, with {0, 2, 5} either 2 or 3 gives 1. A firstExtremeLevel above
                    // the highest level is never reached, so the value stays 0. The Max guards the
                    // case where no level has been found yet.
                    normalizedFirstExtremeLevel = Mathf.Max(0, groupsByLevel.Count - 1);
                }
                dictionaryLevel++;
            }
        }
        private void ShuffleGroupsInEachLevel() {
            foreach (List<int> group in groupsByLevel) {
                Helper.ListShuffler.Shuffle(group);
            }
        }
        private void LocateFirstIds() {
            currentSegmentId = 0;
            currentLevel = 0;
            currentGroupIdByLevel = 0;
            currentGroupId = groupsByLevel[currentLevel][currentGroupIdByLevel];
        }


        protected override RoadSegment OnNextRoadSegment() {
            return GetNextRoadSegment();
        }

        private RoadSegment GetNextRoadSegment() {
            RoadSegment nextSegment;
            if (useExtremeLevelsFlag) {
                nextSegment = GetNextExtremeRoadSegment();
            } else {
                nextSegment = GetNextRoadSegmentNormal();
            }

            return nextSegment;
        }

        private RoadSegment GetNextRoadSegmentNormal() {
            // Pick current segmentId 
            RoadSegment targetSegment = RoadSegmentsGroups[currentGroupId].RoadSegments[currentSegmentId];

            // Prepare segment id
            NextIds();

            return targetSegment;
        }

        private void NextIds() {
            NextRoadSegmentId();
            // A segment index that wrapped to 0 means the current group is finished.
            if (currentSegmentId == 0) {
                NextGroupId();
            }
        }

        private void NextRoadSegmentId() {
            // Select next segment from group
            currentSegmentId++;
            if (currentSegmentId == RoadSegmentsGroups[currentGroupId].RoadSegments.Count) {
                currentSegmentId = 0;
            }
        }

        private void NextGroupId() {
            // Go to next group
            NextGroupIdByLevel();
            // A group index that wrapped to 0 means every group in the level has been served.
            if (currentGroupIdByLevel == 0) {
                NextLevel();
            }

            // After the last level, currentLevel equals groupsByLevel.Count, so indexing it is
            // skipped; from then on only the extreme path is used.
            if (!useExtremeLevelsFlag) {
                currentGroupId = groupsByLevel[currentLevel][currentGroupIdByLevel];
            }
        }

        private void NextGroupIdByLevel() {
            currentGroupIdByLevel++;
            if (currentGroupIdByLevel == groupsByLevel[currentLevel].Count) {
                currentGroupIdByLevel = 0;
            }
        }

        private void NextLevel() {
            // Go to next level
            currentLevel++;
            if (currentLevel == groupsByLevel.Count) {
                useExtremeLevelsFlag = true;
            }
        }

        private RoadSegment GetNextExtremeRoadSegment() {
            // Each step is uniform on its own, so a group in a level with few groups is picked
            // more often than one in a crowded level.
            int groupLevel = Random.Range(normalizedFirstExtremeLevel, groupsByLevel.Count);
            int groupIndexInLevel = Random.Range(0, groupsByLevel[groupLevel].Count);
            int groupIndex = groupsByLevel[groupLevel][groupIndexInLevel];
            int segmentIndex = Random.Range(0, RoadSegmentsGroups[groupIndex].RoadSegments.Count);
            return RoadSegmentsGroups[groupIndex].RoadSegments[segmentIndex];
        }
    }
}
