/*
 * Routes a player collision kind to its matching event. Deadly and semi-deadly hits first ask
 * PlayerInformation whether the hit is ignored. A semi-deadly hit that is not ignored raises its
 * event and then grants AdditionalImmortalTime of immortality. Power-up and coin hits always raise
 * their events, passing the parameter through unchanged.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Player
{
    public class PlayerCollisionHandler : MonoBehaviour
    {
        [Header("Events")]
        [SerializeField]
        private GaldetroEvent HitDeadlyObstacleEvent = new GaldetroEvent();

        [SerializeField]
        private GaldetroEvent HitSemiDeadlyObstacleEvent = new GaldetroEvent();

        [SerializeField]
        private GaldetroEvent HitCoinEvent = new GaldetroEvent();

        [SerializeField]
        private GaldetroEvent HitPowerupEvent = new GaldetroEvent();

        private PlayerInformation playerInformation;

        private void Awake()
        {
            CacheComponents();
        }

        private void CacheComponents()
        {
            // Read from a static on InteractiveItem during Awake, so that value must already be
            // set when this component wakes.
            playerInformation = InteractiveItem.PlayerInformation;
        }

        public void TriggerPlayerCollisionEvent(
            PlayerCollisionEvent playerCollisionEvent,
            GaldetroEventParameter eventParameter
        )
        {
            switch(playerCollisionEvent)
            {
                case PlayerCollisionEvent.HitDeadlyObstacle:
                    // The check can spend a one-time immortality charge, so calling it is not free
                    // of side effects.
                    if (playerInformation.IgnoreFatalObstacle())
                    {
                        return;
                    }
                    HitDeadlyObstacleEvent.Invoke(eventParameter);
                    break;
                case PlayerCollisionEvent.HitSemiDeadlyObstacle:
                    if (playerInformation.IgnoreFatalObstacle())
                    {
                        return;
                    }
                        
                    HitSemiDeadlyObstacleEvent.Invoke(eventParameter);
                    // AddImmortalTime only ever raises the timer, so a longer immortality that is
                    // already running is kept.
                    playerInformation.AddImmortalTime(playerInformation.AdditionalImmortalTime);
                    break;
                case PlayerCollisionEvent.HitPowerUp:
                    HitPowerupEvent.Invoke(eventParameter);
                    break;
                case PlayerCollisionEvent.HitCoin:
                    HitCoinEvent.Invoke(eventParameter);
                    break;
                // Any other kind is silently ignored.
                default:
                    break;
            }
        }
    }
}
