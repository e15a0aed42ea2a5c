/*
 * Measures how far the player has moved along x and reports it in batches. Every
 * updateTimeInterval seconds it raises rawDistanceUpdateEvent with the world units moved since the
 * last report, and distanceUpdateEvent with that value divided by worldUnitPerDistance.
 * UpdateMileStone listens to distanceUpdateEvent and raises mileStoneEvent with a running total
 * each time the accumulated distance reaches mileStoneInterval.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Player
{
    public class PlayerDistanceTracker : MonoBehaviour
    {
        [SerializeField]
        private float worldUnitPerDistance = 0.51199996f;
        
        [SerializeField]
        private float updateTimeInterval = 1.0f;

        [SerializeField]
        private int mileStoneInterval = 500;

        [Header("Parameters")]
        [SerializeField]
        private Transform playerTransform;

        [Header("Events")]
        [SerializeField]
        private GaldetroEvent mileStoneEvent = new GaldetroEvent();

        [SerializeField]
        private GaldetroEvent distanceUpdateEvent = new GaldetroEvent();

        [SerializeField]
        private GaldetroEvent rawDistanceUpdateEvent = new GaldetroEvent();
        
        private int mileStoneCounterTotal;
        private float mileStoneCounter;
        private float updateTimeCounter;
        private float lastPositionX;

        private bool trackingFlag = false;

        private void Awake()
        {
            CacheComponents();
            // Milestones are driven by the same event that outside listeners receive, so both
            // always see the same values.
            distanceUpdateEvent.AddListener(UpdateMileStone);
            if (!trackingFlag)
            {
                enabled = false;
            }
            // StartTracking resets every counter and re-enables the component, so tracking is
            // running once Awake finishes.
            StartTracking();
        }

        private void CacheComponents()
        {
            // void
        }

        private void StartTracking()
        {
            lastPositionX = playerTransform.position.x;
            mileStoneCounterTotal = 0;
            mileStoneCounter = 0.0f;
            updateTimeCounter = 0.0f;
            trackingFlag = true;

            enabled = true;
        }

        private void UpdateDistance()
        {
            // The timer accumulates across frames; one long frame still produces a single report.
            updateTimeCounter += Time.deltaTime;

            if (updateTimeCounter >= updateTimeInterval)
            {
                // Only the x delta counts; moving left produces a negative amount.
                float worldUnitTravelled = playerTransform.position.x - lastPositionX;
                // For example, 5.12 world units / 0.512 ≈ 10 distance units.
                float distanceTravelled = worldUnitTravelled / worldUnitPerDistance;
                rawDistanceUpdateEvent.Invoke(new GaldetroEventParameter() { Float = worldUnitTravelled });
                distanceUpdateEvent.Invoke(new GaldetroEventParameter() { Float = distanceTravelled });
                lastPositionX = playerTransform.position.x;
                updateTimeCounter = 0.0f;
            }
        }

        private void UpdateMileStone(GaldetroEventParameter galdetroEventParameter)
        {
            mileStoneCounter += galdetroEventParameter.Float;
            if (mileStoneCounter >= mileStoneInterval)
            {
                // The total grows by the interval, not by the actual distance, so successive
                // milestones carry 500, 1000, 1500 with the default interval.
                mileStoneCounterTotal += mileStoneInterval;
                mileStoneEvent.Invoke(new GaldetroEventParameter() { Int = mileStoneCounterTotal });
                mileStoneCounter = 0; // exceeded value should not be counted when for scoring
            }
        }

        private void Update()
        {
            UpdateDistance();
        }
    }
}
