/*
 * Fires an event once the player is magnetic and this object lies ahead of the player by at most
 * maxEffectiveDistanceX along x, then disables itself.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class PlayerMagneticInformer : MonoBehaviour
    {
        [SerializeField]
        private float maxEffectiveDistanceX = 5.0f;

        [SerializeField]
        private UnityEvent inMagneticRangeEvent = new UnityEvent();

        private void Update()
        {
            if(IsInRange() && InteractiveItem.PlayerInformation.Magnetic)
            {
                enabled = false;
                inMagneticRangeEvent.Invoke();
            }
        }

        private bool IsInRange()
        {
            float xDistance = transform.position.x - InteractiveItem.PlayerTransform.position.x;
            // Objects behind the player give a negative distance and never qualify. For example, 3
            // units ahead qualifies under the default limit of 5.
            return xDistance >= 0.0f && xDistance <= maxEffectiveDistanceX;
        }
    }
}
