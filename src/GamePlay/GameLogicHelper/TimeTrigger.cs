/*
 * One-shot countdown that raises an event after countDownTime seconds of scaled time. It runs from
 * scene start only if countingDownFlag is set in the inspector, and StartCountingDown restarts it
 * from the full time. When the countdown ends, the component disables itself, so Update stops
 * until the next start.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    [DisallowMultipleComponent]
    public class TimeTrigger : MonoBehaviour
    {
        [SerializeField]
        private bool countingDownFlag = false;
        [Header("Parameters")]
        [SerializeField]
        private float countDownTime = 3f;

        [Header("Events")]
        [SerializeField]
        private UnityEvent FinishCountingEvent = new UnityEvent();

        private float countDownTimer;

        private void Awake()
        {
            if (!countingDownFlag)
                enabled = false;
            countDownTimer = countDownTime;
        }

        public void StartCountingDown()
        {
            countingDownFlag = true;
            countDownTimer = countDownTime;
            enabled = true;
        }

        private void Update()
        {
            countDownTimer -= Time.deltaTime;
            if(countDownTimer <= 0.0f)
            {
                enabled = false;
                FinishCountingEvent.Invoke();
            }
        }
    }
}
