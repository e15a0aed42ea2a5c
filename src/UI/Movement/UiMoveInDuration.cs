/*
 * Moves a RectTransform at a constant velocity for a set time. StartMoving enables the component
 * and starts a countdown, Update translates by velocity times frame time, and the countdown
 * disables the component when it reaches zero.
 */
using UnityEngine;

namespace GALDETRO.UI.Movement
{
    public class UiMoveInDuration : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectTransform;

        [SerializeField]
        private Vector3 velocity;

        [SerializeField]
        private float duration;

        private bool movingFlag;
        private float timeCounter;


        private void Awake()
        {
            if (!movingFlag)
            {
                enabled = false;
            }
        }

        public void StartMoving()
        {
            movingFlag = true;
            enabled = true;

            timeCounter = duration;
        }

        private void Update()
        {
            UpdateTimeCounter();
            // Translate with no space argument moves in local space. The move is still applied on
            // the frame the countdown ends, so the distance covered is about velocity times
            // duration.
            rectTransform.Translate(velocity * Time.deltaTime);
        }

        private void UpdateTimeCounter()
        {
            // MoveTowards clamps at 0, so the exact zero test is met on the final frame.
            timeCounter = Mathf.MoveTowards(timeCounter, 0, Time.deltaTime);

            if (timeCounter == 0)
            {
                FinishMoving();
            }
        }

        private void FinishMoving()
        {
            movingFlag = false;
            enabled = false;
        }
    }
}
