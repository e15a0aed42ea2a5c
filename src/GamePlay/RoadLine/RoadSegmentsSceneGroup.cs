/*
 * Asset of parallel lists: allSceneNames[i] has level scenesLevels[i], and allLevelSorted gives
 * the order in which levels are visited. It lazily builds a map from level to scene indices,
 * builds a route that walks every listed level in order with scenes shuffled inside each level,
 * and picks random scenes from the last levels in that order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine {
    [CreateAssetMenu]
    public class RoadSegmentsSceneGroup : ScriptableObject {
        [SerializeField] private List<string> allSceneNames = new List<string>();
        /// <summary>
        /// Indexed in step with allSceneNames, so it needs at least as many entries.
        /// </summary>
        [SerializeField] private List<int> scenesLevels = new List<int>();
        /// <summary>
        /// Each entry must be a level that occurs in scenesLevels, because the route looks it up as
        /// a map key; a duplicate entry adds that level's scenes twice.
        /// </summary>
        [SerializeField] private List<int> allLevelSorted = new List<int>();

        /// <summary>
        /// Values are indices into allSceneNames, not names.
        /// </summary>
        private Dictionary<int, List<int>> scenesNamesByLevels;
        private int[] endlessRouteBeforeExtremeRoute;

        public string[] AllSceneNames => allSceneNames.ToArray();

        public int[] AllLevelsSorted => allLevelSorted.ToArray();

        public int[] EndlessBeforeExtremeRoute { 
            get {
                if (endlessRouteBeforeExtremeRoute == null) {
                    GenerateEndlessBeforeExtremeRoute();
                }
                return endlessRouteBeforeExtremeRoute;
            }
            private set => endlessRouteBeforeExtremeRoute = value;
        }
        public Dictionary<int, List<int>> ScenesNamesByLevels {
            get {
                if (scenesNamesByLevels == null) {
                    GenerateScenesNamesByLevels();
                }

                return scenesNamesByLevels;
            }
        }


        public string GetExtremeSceneName(int numberOfExtremeLevel) {
            if (numberOfExtremeLevel > allLevelSorted.Count) {
                throw new System.Exception("RoadSegmentsSceneGroup: numberOfExtremeLevel>allLevelSorted.Count");
            }
            // Example: 5 sorted levels and numberOfExtremeLevel 2 give minIndex 3, so the integer
            // Random.Range (upper bound exclusive) picks index 3 or 4, the last two levels.
            int minIndex = allLevelSorted.Count - numberOfExtremeLevel;

            int rndLevel = allLevelSorted[Random.Range(minIndex, allLevelSorted.Count)];

            int rndSceneNameIndex = ScenesNamesByLevels[rndLevel][Random.Range(0, ScenesNamesByLevels[rndLevel].Count)];

            return allSceneNames[rndSceneNameIndex];
        }

        [ContextMenu("Generate Endless Before Extreme Routine")]
        public void GenerateEndlessBeforeExtremeRoute() {
            List<int> newRoute = new List<int>();
            foreach (var levelKey in AllLevelsSorted) {
                // Shuffles the cached list in place, so the order seen through ScenesNamesByLevels
                // changes as well.
                Helper.ListShuffler.Shuffle(ScenesNamesByLevels[levelKey]);
                newRoute.AddRange(ScenesNamesByLevels[levelKey]);
            }

            EndlessBeforeExtremeRoute = newRoute.ToArray();
        }


        private void GenerateScenesNamesByLevels() {
            scenesNamesByLevels = new Dictionary<int, List<int>>();
            // Example: levels [0, 1, 0] produce {0: [0, 2], 1: [1]}.
            for (int i = 0; i < allSceneNames.Count; i++) {
                int sceneLevel = scenesLevels[i];
                if (scenesNamesByLevels.ContainsKey(sceneLevel)) {
                    scenesNamesByLevels[sceneLevel].Add(i);
                } else {
                    scenesNamesByLevels.Add(sceneLevel, new List<int> {i});
                }
            }
        }
    }
}
