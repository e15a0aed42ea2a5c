/*
 * Drives the road line's SafeDistance through a burn cycle when the player hits a semi-deadly
 * obstacle. A hit in Normal targets burningLevel1, and a hit in any other state targets the lower
 * burningLevel2. Update moves SafeDistance toward the target at burningSpeed and holds it there
 * for stayAtBuringLevelTime once reached. It then moves it back toward normalDistance at
 * restoreSpeed and returns to Normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;


namespace GALDETRO.GamePlay.GameLogicHelper
{
    [RequireComponent(typeof(RoadLineController))]
    public class RoadLineBurner : MonoBehaviour
    {
        private enum State
        {
            Normal = 0,
            Burn,
            StayAtBurningLevel,
            Restore,
        }

        [SerializeField]
        private float normalDistance = 7f;
        [SerializeField]
        private float burningLevel1 = 2f;
        [SerializeField]
        private float burningLevel2 = -1.5f;
        [SerializeField]
        private float burningSpeed = 5f;
        [SerializeField]
        private float restoreSpeed = 2f;
        [SerializeField]
        private float stayAtBuringLevelTime = 3.0f;

        /// <summary>
        /// The level that the current burn moves SafeDistance toward.
        /// </summary>
        private float targetDistance;

        private State CurrentState { get; set; }

        private RoadLineController roadLineController;

        private void Awake()
        {
            CacheComponents();

            // Starts at the normal distance, replacing whatever value the road line had.
            roadLineController.SafeDistance = normalDistance;
            CurrentState = State.Normal;
        }

        private void CacheComponents()
        {
            roadLineController = GetComponent<RoadLineController>();
        }
        public void OnPlayerHitSemiDeadlyObstacle()
        {
            // A stay at the first level still waiting would end this burn early
            StopAllCoroutines();

            if (CurrentState == State.Normal)
            {
                targetDistance = burningLevel1;
            }
            else
            {
                targetDistance = burningLevel2;
            }

            CurrentState = State.Burn;
        }

        private void Update()
        {
            switch (CurrentState)
            {
                case State.Normal:
                    break;
                case State.Burn:
                    ReachToTarget();
                    // The coroutine sets StayAtBurningLevel before its first yield, so it starts
                    // only once. For example, going from 7 to 2 at speed 5 reaches the target
                    // after one second.
                    if (roadLineController.SafeDistance <= targetDistance)
                    {
                        StartCoroutine(StayAtBurningLevel());
                    }
                    break;
                case State.StayAtBurningLevel:
                    break;
                case State.Restore:
                    Restore();
                    if (roadLineController.SafeDistance >= normalDistance)
                    {
                        CurrentState = State.Normal;
                    }
                    break;
                default:
                    break;
            }
        }

        private void ReachToTarget()
        {
            // MoveTowards never overshoots, so the target is hit exactly and the check above
            // succeeds.
            roadLineController.SafeDistance = Mathf.MoveTowards(roadLineController.SafeDistance, targetDistance, burningSpeed * Time.deltaTime);
        }
        private void Restore()
        {
            roadLineController.SafeDistance = Mathf.MoveTowards(roadLineController.SafeDistance, normalDistance, restoreSpeed * Time.deltaTime);
        }
        private void SwitchToBurn(float targetDistance)
        { 
            CurrentState = State.Burn;
            this.targetDistance = targetDistance;
        }

        private IEnumerator StayAtBurningLevel()
        {
            CurrentState = State.StayAtBurningLevel;

            yield return new WaitForSeconds(stayAtBuringLevelTime);

            CurrentState = State.Restore;

            yield return null;
        } 
    }
}
