/*
 * Runs the pet's bonus-scene state. On activation it clears and pauses the regular road segment
 * spawner and places one segment from the repository ahead of the coins-dash transform. It then
 * stops the action camera following y, starts dashing and turns on the player and green-power
 * colliders. OnNextState undoes most of this: it stops dashing, destroys the placed segment,
 * resumes spawning and turns the colliders off.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Pet.Dashing;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.GamePlay.RoadLine.SegmentsReposity;
using UnityEngine;

namespace GALDETRO.GamePlay.Pet
{
    public class InBonusSceneStateController : PetStateController 
    {
        [Header("Dashing control")]
        [SerializeField] private ActionCameraController actionCameraController;

        [SerializeField] private CoinsDashTransformController coinsDashingController;
        

        [Header("RoadSegment")]
        [SerializeField] private RoadSegmentsReposity roadSegmentsReposity;

        [SerializeField] private Transform coinsDashTransform;

        [SerializeField] private float roadSegmentSpawningOffsetX = 12;


        [SerializeField] [Space] private RoadSegmentsSpawner roadSegmentsSpawner;

        /// <summary>
        /// Holds the segment placed by the last SpawnRoadSegment, so OnNextState can destroy that
        /// same one.
        /// </summary>
        private RoadSegment roadSegment;



        #region Private methods
        #region RoadSegment methods
        private void SpawnRoadSegment()
        {
            this.roadSegment = this.roadSegmentsReposity.NextRoadSegment();

            // For example, a coins-dash transform at (4, 1, 0) with the default offset 12 puts the
            // segment at (16, 1, 0).
            this.roadSegment.transform.position = GetRoadSegmentPosition();

            this.roadSegment.Activate();
        }

        private void DestroyRoadSegment()
        {
            // Destroys the whole GameObject of the segment held from the last spawn.
            Destroy(this.roadSegment.gameObject);
        }

        private Vector3 GetRoadSegmentPosition()
        {
            var offset = Vector3.right * this.roadSegmentSpawningOffsetX;
            return this.coinsDashTransform.position + offset;
        }
        #endregion
        #endregion


        #region Public methods
        public override void OnActive()
        {
            // The spawner is paused here and resumed only in OnNextState, so the two calls bracket
            // the bonus state.
            this.roadSegmentsSpawner.ClearAllSegmentsAndResetPosition();
            this.roadSegmentsSpawner.PauseSpawning();

            this.SpawnRoadSegment();
            
            this.actionCameraController.StopFollowingY();

            // StartDashing runs after the segment is placed; its first call records the coins-dash
            // height as the band centre and as the height StopDashing restores.
            this.coinsDashingController.StartDashing();

            this.ActivateColliders();
        }

        private void ActivateColliders()
        {
            this.PlayerCollider.gameObject.SetActive(true);
            this.GreenPowerCollider.gameObject.SetActive(true);
        }

        private void DeactivateColliders()
        {
            this.PlayerCollider.gameObject.SetActive(false);
            this.GreenPowerCollider.gameObject.SetActive(false);
        }

        public override void OnNextState()
        {
            // Stopping the dash first restores the coins-dash height before the segment is
            // destroyed and spawning resumes.
            this.coinsDashingController.StopDashing();

            this.DestroyRoadSegment();

            this.roadSegmentsSpawner.ResumeSpawning();

            this.DeactivateColliders();
        }
        #endregion
    }
}
