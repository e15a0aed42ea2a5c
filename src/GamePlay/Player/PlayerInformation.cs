/*
 * Holds the player's per-run status: the alive and flipped flags, three timed effects
 * (immortality, magnetism and green power), and a count of one-time immortality charges. Each
 * timer is clamped to [0, its max], counted down by Time.deltaTime in Update, and active while
 * above zero. The Add methods raise a timer to the given duration but never add to what is left.
 * IgnoreFatalObstacle guards fatal hits: active immortality protects at no cost, and otherwise the
 * one-time charges are all cleared and turned into AdditionalImmortalTime of timed immortality.
 * Events fire on death and when one-time immortality starts or ends.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Player
{
    public class PlayerInformation : MonoBehaviour
    {
        private bool flipped;
        public bool Flipped
        {
            get
            {
                return flipped;
            }
            private set
            {
                flipped = value;
            }
        }

        private bool alive = true;
        public bool Alive
        {
            get
            {
                return alive;
            }
            set
            {
                // Because of this check, playerDeadEvent fires once per change from alive to dead;
                // setting false again does not fire it, and setting true fires nothing.
                if (alive == value)
                {
                    return;
                }
                
                alive = value;
                if (!alive)
                {
                    playerDeadEvent.Invoke();
                }
            }
        }

        [SerializeField]
        private UnityEvent oneTimeImmotalityActiveEvent = new UnityEvent();

        [SerializeField]
        private UnityEvent oneTimeImmotalityDeactiveEvent = new UnityEvent();

        [Header("One time immortality")]
        private int oneTimeImmortalityCount = 0;

        [Header("Immortality")]
        [SerializeField]
        private float immortalTime;

        [SerializeField]
        private float maxImortalTime = 3.0f;

        [SerializeField]
        [Tooltip("Immortal time added when hit semi-deadly obstacles")]
        private float additionalImmortalTime = 2.0f;

        public bool Immortal
        {
            get
            {
                return ImmortalTime > 0.0f;
            }
        }

        public float ImmortalTime
        {
            get
            {
                return immortalTime;
            }
            private set
            {
                // For example, setting 5 with a max of 3 stores 3, and a negative value stores 0.
                immortalTime = Mathf.Clamp(value, 0.0f, MaxImmortalTime);
            }
        }

        public float MaxImmortalTime
        {
            get
            {
                return maxImortalTime;
            }
            set
            {
                // Lowering the max does not re-clamp the current immortality until the timer is
                // next set.
                maxImortalTime = value;
            }
        }

        [SerializeField]
        private UnityEvent playerDeadEvent = new UnityEvent();

        [Header("Magnetic")]
        [SerializeField]
        private float magneticTime;

        [SerializeField]
        private float maxMagneticTime = 10.0f;

        public bool Magnetic
        {
            get
            {
                return MagneticTime > 0.0f;
            }
        }

        public float MaxMagneticTime
        {
            get
            {
                return maxMagneticTime;
            }
            private set
            {
                maxMagneticTime = value;
            }
        }

        public float MagneticTime
        {
            get
            {
                return magneticTime;
            }
            set
            {
                // Unlike the other timers, this setter is public, but it still clamps.
                magneticTime = Mathf.Clamp(value, 0.0f, MaxMagneticTime);
            }
        }

        [Header("Green power")]
        [SerializeField]
        private float greenPowerTime;

        [SerializeField]
        private float maxGreenPowerTime = 10.0f;

        [SerializeField]
        private GameObject greenPowerObject;

        public bool GreenPowerActive
        {
            get
            {
                return GreenPowerTime > 0.0f;
            }
        }

        public float MaxGreenPowerTime
        {
            get
            {
                return maxGreenPowerTime;
            }
            private set
            {
                maxGreenPowerTime = value;
            }
        }

        public float GreenPowerTime
        {
            get
            {
                return greenPowerTime;
            }
            private set
            {
                greenPowerTime = Mathf.Clamp(value, 0.0f, MaxGreenPowerTime);
            }
        }

        public int OneTimeImmortalityCount
        {
            get
            {
                return oneTimeImmortalityCount;
            }
            private set
            {
                oneTimeImmortalityCount = value;
                if (oneTimeImmortalityCount < 0)
                {
                    oneTimeImmortalityCount = 0;
                }
            }
        }

        public float AdditionalImmortalTime
        {
            get
            {
                return additionalImmortalTime;
            }
            private set
            {
                additionalImmortalTime = value;
            }
        }

        public void SetPlayerFlippedState(bool flipped)
        {
            Vector3 localScale = transform.localScale;
            // Abs followed by the sign makes the call idempotent: passing true twice leaves y
            // negative rather than toggling it.
            localScale.y = Mathf.Abs(localScale.y) * (flipped ? -1 : 1);
            transform.localScale = localScale;
            Flipped = flipped;
        }

        public void AddImmortalTime(float duration)
        {
            // Keeps the larger value: with 1.5 s left, adding 2 gives 2 s; with 2.5 s left, adding
            // 2 changes nothing.
            if(duration > ImmortalTime)
            {
                ImmortalTime = duration;
            }
        }

        public void AddMagneticTime(float duration)
        {
            if (duration > MagneticTime)
            {
                MagneticTime = duration;
            }
        }

        public void AddGreenPowerTime(float duration)
        {
            if (duration > GreenPowerTime)
            {
                GreenPowerTime = duration;
            }
            // The object is shown at once instead of waiting for the next Update.
            greenPowerObject.SetActive(GreenPowerActive);
        }

        public void AddOneTimeImmortality()
        {
            if (OneTimeImmortalityCount == 0)
            {
                // Fires only on the change from 0 to 1; further charges raise the count silently.
                oneTimeImmotalityActiveEvent.Invoke();
            }
            OneTimeImmortalityCount++;
        }

        public void DecreaseOneTimeImmortality()
        {
            if (OneTimeImmortalityCount == 1)
            {
                // Fires on the change from 1 to 0; decreasing at 0 fires nothing, and the setter
                // keeps the count at 0.
                oneTimeImmotalityDeactiveEvent.Invoke();
            }
            OneTimeImmortalityCount--;
        }

        public void RemoveOneTimeImortality()
        {
            OneTimeImmortalityCount = 0;
            // Fires whatever the previous count was, even if it was already 0.
            oneTimeImmotalityDeactiveEvent.Invoke();

            // The spent charge becomes timed immortality, 2 s by default, clamped to the max.
            AddImmortalTime(AdditionalImmortalTime);
        }

        public bool IgnoreFatalObstacle()
        {
            bool ignore = false;

            // Timed immortality is checked first, so a charge is not spent while the player is
            // already immortal.
            if (Immortal)
            {
                ignore = true;
            }
            else if (OneTimeImmortalityCount > 0)
            {
                ignore = true;
                RemoveOneTimeImortality();
            }

            return ignore;
        }

        private void Update()
        {
            UpdateImmortalTime();
            UpdateMagneticTime();
            UpdateGreenPowerTime();
        }

        private void UpdateImmortalTime()
        {
            if (ImmortalTime > 0.0f)
            {
                // A step can overshoot below zero; the setter clamps it to 0, so Immortal turns
                // false exactly.
                ImmortalTime -= Time.deltaTime;
            }
        }

        private void UpdateMagneticTime()
        {
            if (MagneticTime > 0.0f)
            {
                MagneticTime -= Time.deltaTime;
            }
        }

        private void UpdateGreenPowerTime()
        {
            if (GreenPowerTime > 0.0f)
            {
                GreenPowerTime -= Time.deltaTime;
            }
            // Runs every frame, keeping the object's visibility tied to the timer.
            greenPowerObject.SetActive(GreenPowerActive);
            
        }
    }
}
