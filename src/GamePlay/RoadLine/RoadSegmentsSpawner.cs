/*
 * Lays road segments end to end along x at a fixed y, ahead of the player, and destroys them once
 * they fall behind. Each frame culls at most one old segment, then, unless spawning is paused or
 * the last segment contained a pet summoner, keeps pulling segments from the repository until the
 * next placement point is far enough ahead. nextPositionX advances by each placed segment's
 * length.
 */
using GALDETRO.GamePlay.RoadLine.SegmentsReposity;
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.RoadLine {
    public class RoadSegmentsSpawner : MonoBehaviour {
        [SerializeField] private RoadSegmentsReposity reposity;
        [SerializeField, Space] private Transform playerTransform;
        [SerializeField, Space] private RoadLineController roadLineController;

        /// <summary>
        /// Negative, so the cull line lies behind the player.
        /// </summary>
        [SerializeField, Space] private float cullingPositionOffsetX = -30;
        [SerializeField] private float startPositionOffsetX = 10;
        [SerializeField] private float endDistanceOffsetX = 20;
        private float positionY;
        private float nextPositionX;
        /// <summary>
        /// While true, spawning stops until ClearAllSegments resets it.
        /// </summary>
        private bool lastRoadSegmentHasPetSummoner;
        private bool pauseFlag;

        private List<RoadSegment> spawnedSegments = new List<RoadSegment>();

        public RoadSegmentsReposity Reposity { get => reposity; set => reposity = value; }

        public bool PauseFlag { get => pauseFlag; private set => pauseFlag = value; }


        private void Start() {
            CalculateInitialPosition();
            FillTheRoad();
        }
        private void CalculateInitialPosition() {
            positionY = roadLineController.PositionY;
            nextPositionX = playerTransform.position.x + startPositionOffsetX;
        }

        private void Update() {
            CullFirstSegmentInList();

            if (PauseFlag == false && lastRoadSegmentHasPetSummoner == false) {
                FillTheRoad();
            }
        }
        private void CullFirstSegmentInList() {
            if (spawnedSegments.Count <= 1) {
                return;
            }
            // Tests the second segment, so the first is destroyed only after its successor also
            // starts behind the cull line; for example, with the player at x 100 and offset -30,
            // segment 0 goes once segment 1 starts below 70.
            if (spawnedSegments[1].transform.position.x < playerTransform.position.x + cullingPositionOffsetX) {
                DestroySegment(0);
            }
        }
        private void DestroySegment(int indexInlist) {
            RoadSegment segmentToDestroy = spawnedSegments[indexInlist];
            Destroy(segmentToDestroy.gameObject);
            spawnedSegments.RemoveAt(indexInlist);
        }
        private void FillTheRoad() {
            // Example: player at 0, start offset 10 and end offset 20 give nextPositionX 10; a
            // segment of length 8 moves it to 18 and another moves it to 26, where 20 > 26 fails
            // and the loop stops.
            while (ShouldSpawnNewSegment()) {
                SpawnNewSegment();
            }
        }

        private bool ShouldSpawnNewSegment() {
            return playerTransform.position.x + endDistanceOffsetX > nextPositionX;
        }
        private void SpawnNewSegment() {
            RoadSegment newSegment = Reposity.NextRoadSegment();

            PlaceNewSegment(newSegment);

            spawnedSegments.Add(newSegment);

            // Activated only after it is placed and recorded.
            newSegment.Activate();

            // Reads the last list entry, so it must run after the new segment is added.
            CalculateNextPositionX();
            lastRoadSegmentHasPetSummoner = newSegment.ContainPetSummoner;
        }
        private void PlaceNewSegment(RoadSegment newSegment) {
            newSegment.transform.position = new Vector3(nextPositionX, positionY, 0);
        }
        private void CalculateNextPositionX() {
            RoadSegment lastSegment = spawnedSegments[spawnedSegments.Count - 1];
            nextPositionX += lastSegment.SegmentLength;
        }


        public void PauseSpawning() {
            PauseFlag = true;
        }
        public void ResumeSpawning() {
            if (PauseFlag == false) {
                return;
            }
            // Spawning restarts startPositionOffsetX ahead of the player's current position rather
            // than where the old road ended.
            CalculateInitialPosition();

            PauseFlag = false;
        }
        public void ClearAllSegmentsAndResetPosition() {
            ClearAllSegments();
            CalculateInitialPosition();
        }
        private void ClearAllSegments() {
            while (spawnedSegments.Count > 0) {
                DestroySegment(spawnedSegments.Count - 1);
            }

            lastRoadSegmentHasPetSummoner = false;
        }
    }
}
