/*
 * Turns tap calls into UnityEvents, each gated by its own Active switch. A single TriggeredFlag is
 * shared by all three kinds, so at most one tap event fires per frame and later calls in that
 * frame are dropped. LateUpdate clears the flag after the frame's Update calls, which opens the
 * next frame. Current points to the instance that woke last and is cleared on destroy only if it
 * still points here.
 */
using UnityEngine;
using UnityEngine.Events;
using GALDETRO.GamePlay.Player;


namespace GALDETRO.GamePlay
{
    /// Convert inputs into game event
    [DisallowMultipleComponent]
    public class GameInput : MonoBehaviour
    {
        [Header("Input events")]
        [SerializeField] UnityEvent tapDownEvent = new UnityEvent();
        [SerializeField] UnityEvent tapUpEvent = new UnityEvent();
        [SerializeField] UnityEvent tapPowerUp = new UnityEvent();
        [Header("Activation")]
        [SerializeField] bool activeTapDown = true;
        [SerializeField] bool activeTapUp = true;
        [SerializeField] bool activeTapPowerup = true;



        private static GameInput current = null;
        /// <summary>
        /// Shared across tap down, tap up and power-up. For example, if tap down and then power-up
        /// are both called in one frame, only the tap-down event fires.
        /// </summary>
        private bool triggeredFlag = false;


        #region Properties

        public static GameInput Current { get => current; private set => current = value; }
        public bool TriggeredFlag { get => triggeredFlag; private set => triggeredFlag = value; }

        public bool ActiveTapDown { get => activeTapDown; set => activeTapDown = value; }
        public bool ActiveTapUp { get => activeTapUp; set => activeTapUp = value; }
        public bool ActiveTapPowerup { get => activeTapPowerup; set => activeTapPowerup = value; }

        #endregion


        public void TriggerTapDownEvent()
        {
            if (!ActiveTapDown)
            {
                return;
            }

            if (!TriggeredFlag)
            {
                TriggeredFlag = true;
                tapDownEvent.Invoke();
            }
        }

        public void TriggerTapUpEvent()
        {
            if (!ActiveTapUp)
            {
                return;
            }

            if (!TriggeredFlag)
            {
                TriggeredFlag = true;
                tapUpEvent.Invoke();
            }
        }

        public void TriggerTapPowerupEvent()
        {
            if (!ActiveTapPowerup)
            {
                return;
            }

            if (!TriggeredFlag)
            {
                TriggeredFlag = true;
                tapPowerUp.Invoke();
            }
        }



        void Awake()
        {
            Current = this;
        }

        public void OnDestroy()
        {
            // The check keeps a newer instance's Current from being wiped when an older one is
            // destroyed.
            if (Current == this)
            {
                Current = null;
            }
        }

        /// <summary>
        /// Runs once per frame after every Update, so the next frame may fire one event again.
        /// </summary>
        public void LateUpdate()
        {
            TriggeredFlag = false;
        }
    }
}
