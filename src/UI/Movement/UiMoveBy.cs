/*
 * Slides a RectTransform's anchored position by a fixed offset at a constant speed, so the move
 * takes the configured duration. The component stays disabled until one of the StartMoving methods
 * computes speed and target and enables it. Update then steps toward the target each frame and
 * disables the component on arrival.
 */
using UnityEngine;

namespace GALDETRO.UI.Movement
{
    public class UiMoveBy : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectTransform;

        [SerializeField]
        private Vector2 deltaDistance;

        [SerializeField]
        private float duration;

        private bool movingFlag;
        private float speed;
        private Vector2 targetPosition;

        private void Awake()
        {
            // Keeps Update from running before a move starts, unless StartMoving was already
            // called before Awake.
            if (!movingFlag)
            {
                enabled = false;
            }
        }

        public void StartMoving()
        {
            // Speed and target come from the position at call time: an offset of (0, 200) over 0.5
            // seconds gives 400 units per second toward the current position plus (0, 200).
            speed = deltaDistance.magnitude / duration;
            targetPosition = rectTransform.anchoredPosition + deltaDistance;

            movingFlag = true;
            enabled = true;
        }

        public void StartMoving(Vector2 deltaDistance, float duration)
        {
            this.deltaDistance = deltaDistance;
            this.duration = duration;

            StartMoving();
        }

        public void StartMovingDown()
        {
            // Only the sign of y changes; x is used as configured.
            deltaDistance.y = -Mathf.Abs(deltaDistance.y);
            StartMoving();
        }

        public void StartMovingUp()
        {
            deltaDistance.y = Mathf.Abs(deltaDistance.y);
            StartMoving();
        }

        private void Update()
        {
            // MoveTowards never overshoots and lands exactly on the target, which the equality
            // check below needs in order to end the move.
            rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, targetPosition, speed * Time.deltaTime);

            if(rectTransform.anchoredPosition == targetPosition)
            {
                FinishMoving();
            }
        }

        private void FinishMoving()
        {
            enabled = false;
            movingFlag = false;
        }
    }
}
