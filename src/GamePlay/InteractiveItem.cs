/*
 * A trigger item that reacts to two kinds of contact. On contact with a collider tagged "Player",
 * it passes its configured collision event and parameter to the shared PlayerCollisionHandler and
 * fires its player UnityEvent. On contact with a collider tagged "GreenPower", it records an
 * explosion kind, optionally fills skill and score progress, and fires its green-power event.
 * Scene-wide references live in static properties that InteractiveItemGlobalInitializer fills in.
 * Every instance adds itself to a static list in Awake and removes itself in OnDestroy, which lets
 * the static trigger methods hit every item inside an x-range without any collision. ResetStatic
 * clears that list and the initialized flag.
 */
using System.Collections.Generic;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.Progress;
using UnityEngine;
using UnityEngine.Events;


namespace GALDETRO.GamePlay
{
    [RequireComponent(typeof(BoxCollider2D))]
    [DisallowMultipleComponent]
    public class InteractiveItem : MonoBehaviour
    {
        [SerializeField]
        [Header("Collide with player")]
        PlayerCollisionEvent playerCollisionEvent;
        [SerializeField] GaldetroEventParameter eventParameter;
        [SerializeField] bool fillSkill;
        [SerializeField] bool fillScore;

        [Space]
        [SerializeField] UnityEvent CollideWithPlayerEvent = new UnityEvent();

        [SerializeField, Space, Header("Collide Green Power")]
        UnityEvent CollideWithGreenPowerEvent = new UnityEvent();



        /// <summary>
        /// Set true by InteractiveItemGlobalInitializer once the static references are assigned,
        /// and set back to false by ResetStatic.
        /// </summary>
        private static bool globallyInitialized = false;
        /// <summary>
        /// Static, so it outlives scene loads until ResetStatic clears it.
        /// </summary>
        private static List<InteractiveItem> instances = new List<InteractiveItem>();
        /// <summary>
        /// Overwritten before each green-power reaction, so listeners of that event can read the
        /// kind that caused it.
        /// </summary>
        private ExplosionKind explosionKind = ExplosionKind.Common;





        #region Static properties

        public static Transform PlayerTransform { get; set; }
        public static Transform PlayerWeakPoint { get; set; }
        public static Transform PowerUpBar { get; set; }
        public static Transform RoadLineTransform { get; set; }
        public static Movement.LinearMover PlayerLinearMover { get; set; }
        public static PlayerInformation PlayerInformation { get; set; }
        /// <summary>
        /// Other code may assign this but cannot read it; only this class dispatches through it.
        /// </summary>
        public static PlayerCollisionHandler PlayerCollisionHandler { private get; set; }
        public static PowerupControllersManager PowerupControllersManager { get; set; }
        public static Pet.PetStateMachine PetStateMachine { get; set; }
        public static SkillFillingProgress SkillFillingProgress { get; set; }
        public static ScoreProgress ScoreProgress { get; set; }
        public static bool GloballyInitialized { get => globallyInitialized; set => globallyInitialized = value; }
        private static List<InteractiveItem> Instances { get => instances; set => instances = value; }

        #endregion

        #region Properties

        /// <summary>
        /// Only the deadly and semi-deadly obstacle events count as harmful.
        /// </summary>
        public bool IsHarmful => playerCollisionEvent == PlayerCollisionEvent.HitDeadlyObstacle ||
                                    playerCollisionEvent == PlayerCollisionEvent.HitSemiDeadlyObstacle;
        public ExplosionKind ExplosionKind { get => explosionKind; private set => explosionKind = value; }

        /// Temporary access. Unity doesn't work with Properties.

        public UnityEvent CollideWithGreenPowerEvent1 { get => CollideWithGreenPowerEvent; }
        #endregion

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Colliders with any other tag are ignored.
            switch (collision.tag)
            {
                case "Player":
                    OnCollideWithPlayer();
                    break;

                case "GreenPower":
                    // The kind is fetched from the colliding object before the reaction runs, so
                    // the event listeners see it.
                    this.ExplosionKind = FetchExplosionKind(collision.gameObject);
                    OnCollideWithGreenPower();
                    break;

                default:
                    break;
            }
        }

        void OnCollideWithGreenPower()
        {
            // These progress calls go through static references, so the global initializer must
            // have run before any green-power contact.
            if (fillSkill)
            {
                SkillFillingProgress.OnDestroyObstacle();
            }

            if (fillScore)
            {
                ScoreProgress.OnObstacleDestroyed();
            }

            CollideWithGreenPowerEvent1.Invoke();
        }

        void OnCollideWithPlayer()
        {
            // With None the handler is skipped, but the player UnityEvent below still fires.
            if (playerCollisionEvent != PlayerCollisionEvent.None)
            {
                PlayerCollisionHandler.TriggerPlayerCollisionEvent(playerCollisionEvent, eventParameter);
            }

            CollideWithPlayerEvent.Invoke();
        }

        private void Awake()
        {
            Instances.Add(this);
        }

        ExplosionKind FetchExplosionKind(GameObject other)
        {
            ExplosionKindTag explosionKindTag = other.GetComponent<ExplosionKindTag>();

            // An object without an ExplosionKindTag falls back to Common.
            if (explosionKindTag == null)
            {
                return ExplosionKind.Common;
            }

            return explosionKindTag.ExplosionKind;
        }

        public void OnDestroy()
        {
            Instances.Remove(this);
        }

        public void TriggerCollidingWithGreenPower(ExplosionKind explosionKind)
        {
            this.ExplosionKind = explosionKind;
            OnCollideWithGreenPower();
        }

        public void TriggerCollidingWithGreenPower()
        {
            TriggerCollidingWithGreenPower(ExplosionKind.Common);
        }

        public void SetExplosionKind(ExplosionKind explosionKind)
        {
            this.ExplosionKind = explosionKind;
        }

        /// <summary> Collide Green Power with a number of instances.</summary>
        public static void TriggerCollidingWithGreenPower(float minX, float maxX, ExplosionKind explosionKind)
        {
            foreach (var instance in Instances)
            {
                // Both bounds are inclusive, so an item exactly at maxX is also hit.
                if (instance.transform.position.x >= minX && instance.transform.position.x <= maxX)
                {
                    instance.SetExplosionKind(explosionKind);
                    instance.OnCollideWithGreenPower();
                }
            }
        }

        public static void TriggerCollidingWithGreenPowerRelativeToPlayer(float minX, float maxX, ExplosionKind explosionKind)
        {
            // The window is shifted by the player's x position. For example, with the player at x
            // = 5 and a range of −2 to 10, items from x = 3 to x = 15 are hit.
            float absMinX = PlayerTransform.position.x + minX;
            float absMaxX = PlayerTransform.position.x + maxX;

            TriggerCollidingWithGreenPower(absMinX, absMaxX, explosionKind);
        }

        public static void TriggerCollidingWithGreenPowerDefault(ExplosionKind explosionKind)
        {
            // The default window runs from 2 units behind the player to 10 units ahead.
            TriggerCollidingWithGreenPowerRelativeToPlayer(-2f, 10f, explosionKind);
        }

        /// <summary>
        /// Only the flag and the list are reset; the static scene references keep their last values
        /// until they are reassigned.
        /// </summary>
        public static void ResetStatic()
        {
            GloballyInitialized = false;
            Instances.Clear();
        }
    }
}
