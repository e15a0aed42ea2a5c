/*
 * Shows a cloud object flying diagonally between two of four corner transforms, using a
 * MoveBetween component on the same object. The object hides itself at Awake unless a move is
 * already under way. Each public start method sets the move's endpoints, runs it for the given
 * duration and activates the object, and the completion callback hides it again.
 */
using UnityEngine;
using GALDETRO.GamePlay.Movement;

namespace GALDETRO.GamePlay.Background
{
    public class CloudController : MonoBehaviour
    {
        [SerializeField]
        private GameObject cloudRegion;
        [Space]
        [SerializeField]
        private Transform lowerLeft;
        [SerializeField]
        private Transform upperLeft;
        [SerializeField]
        private Transform lowerRight;
        [SerializeField]
        private Transform upperRight;

        private MoveBetween moveBetween;
        private bool movingFlag = false;
        private bool isInitialized = false; 

        private void Awake()
        {
            if (!movingFlag)
            {
                gameObject.SetActive(false);
            }
            Initialize();
        }

        private void Initialize()
        {
            if (isInitialized)
                return;
            CacheComponents();
            isInitialized = true;
        }
        private void CacheComponents()
        {
            moveBetween = GetComponent<MoveBetween>();
        }

        public void StartMovingFromUpperRightToLowerLeft(float duration)
        {
            StartMoving(upperRight, lowerLeft, duration);
        }
        public void StartMovingFromLowerRightToUpperLeft(float duration)
        {
            StartMoving(lowerRight, upperLeft, duration);
        }
        private void StartMoving(Transform start, Transform end, float duration)
        {
            // Runs here as well, because an object that starts inactive may not have had Awake
            // yet, which would leave moveBetween unset.
            Initialize();
            moveBetween.StartTransform = start;
            moveBetween.EndTransform = end;
            moveBetween.StartMoving(duration, () =>
            {
                movingFlag = false;
                gameObject.SetActive(false);
            });
            // Must be set before activation: activating the object for the first time runs Awake,
            // which would otherwise deactivate it again.
            movingFlag = true;
            gameObject.SetActive(true);
        }
    }
}
