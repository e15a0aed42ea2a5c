/*
 * Fires an event once, the first time the target comes within triggerDistance of this object along
 * x, ignoring y and z, and then disables itself so Update stops.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class HorizontalRangeTrigger : MonoBehaviour
    {
        [Header("Parameters")]
        [SerializeField]
        private Transform targetTransform;
        [SerializeField]
        private float triggerDistance = 2.0f;

        [Header("Events")]
        [SerializeField]
        private UnityEvent objectInRangeEvent = new UnityEvent();

        private void Update()
        {
            float distance = Mathf.Abs(transform.position.x - targetTransform.position.x);
            if (distance <= triggerDistance)
            {
                objectInRangeEvent.Invoke();
                enabled = false;
            }
        }

        public void OnDrawGizmos()
        {
            // Keeps the value non-negative while the editor draws gizmos, since the absolute
            // distance could never fall under a negative limit.
            triggerDistance = Mathf.Abs(triggerDistance);
        }
        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.blue;
            // The box is twice the distance wide, so it covers the range on both sides.
            Gizmos.DrawWireCube(transform.position, new Vector3(triggerDistance * 2, 1.0f, 0.01f));
        }
    }
}
