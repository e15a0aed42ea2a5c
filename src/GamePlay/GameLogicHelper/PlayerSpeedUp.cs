/*
 * Raises the original x of the player mover's flexible velocity by addingSpeed on each call; for
 * example, 6 becomes 8 with the default.
 */
using UnityEngine;
using GALDETRO.GamePlay.Movement;

namespace GALDETRO.GamePlay.GameLogicHelper
{
    public class PlayerSpeedUp : MonoBehaviour
    {
        [SerializeField]
        private float addingSpeed = 2.0f;

        public void AddSpeed()
        {
            FlexibleVector3 currentVelocity = InteractiveItem.PlayerLinearMover.Velocity;
            float newSpeed = currentVelocity.OriginalVector.x + addingSpeed;
            InteractiveItem.PlayerLinearMover.Velocity.SetOriginalX(newSpeed);
        }
    }
}
