/*
 * Keeps a static registry of live handlers, each added in Awake and removed in OnDestroy, and
 * finds one by GameObject name, where the expected name is NamePrefix followed by the scene name.
 * Each handler carries a level and the list of road segments that the loader hands out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine.RoadSegmentsScene {
    public class RoadSegmentsSceneHandler : MonoBehaviour {
        public const string NamePrefix = "RoadSegmentsSceneHandler_";

        private static List<RoadSegmentsSceneHandler> roadSegmentsSceneHandlers = new List<RoadSegmentsSceneHandler>();


        /// <summary>
        /// The Range attribute limits the inspector value to 0–10.
        /// </summary>
        [SerializeField, Range(0f, 10f)] private int level;
        [SerializeField, Space] private List<RoadSegment> roadSegments = new List<RoadSegment>();

        private void Awake() {
            roadSegmentsSceneHandlers.Add(this);
        }

        public void OnDestroy() {
            roadSegmentsSceneHandlers.Remove(this);
        }

        public List<RoadSegment> RoadSegments => roadSegments;

        public int Level { get => level; set => level = value; }

        /// <summary>
        /// Stores the passed list itself, so later changes the caller makes to it show up here.
        /// </summary>
        public void SetRoadSegments(List<RoadSegment> roadSegments) {
            this.roadSegments = roadSegments;
        }

        public static string GetObjectNameFromSceneName(string sceneName) {
            return $"{NamePrefix}{sceneName}";
        }
        public static RoadSegmentsSceneHandler FindByGameObjectName(string gameObjectName) {
            // Searches from newest to oldest, so the last registered handler with a matching name
            // wins; returns null when none matches.
            for (int i = roadSegmentsSceneHandlers.Count - 1; i >= 0; i--) {
                if (roadSegmentsSceneHandlers[i].gameObject.name == gameObjectName) {
                    return roadSegmentsSceneHandlers[i];
                }
            }
            return null;
        }

        public static RoadSegmentsSceneHandler FindBySceneName(string sceneName) {
            return FindByGameObjectName(GetObjectNameFromSceneName(sceneName));
        }
    }
}
