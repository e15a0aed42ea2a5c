// Stand-in for the Unity engine (UnityEngine): Input (touch, mouse button 0, keys) fed by StandIn.Touch/Key. Not the engine; only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, Q = 113, S = 115, W = 119 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        static Vector2? held, heldLastFrame;
        static bool wasHeld, down, up;
        static Vector3 mouse;
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        internal static void SetTouch(Vector2? p) => held = p;
        internal static void QueueKey(KeyCode k) => queued.Add(k);

        internal static void BeginFrame()
        {
            down = held.HasValue && !wasHeld;
            up = !held.HasValue && wasHeld;
            heldLastFrame = wasHeld ? heldLastFrame : null;
            Touch t = default;
            if (held.HasValue)
            {
                mouse = held.Value;
                t.position = held.Value;
                t.phase = down ? TouchPhase.Began : heldLastFrame == held ? TouchPhase.Stationary : TouchPhase.Moved;
                touches = new[] { t };
            }
            else touches = new Touch[0];
            heldLastFrame = held;
            wasHeld = held.HasValue;
            keysUp.Clear(); keysUp.UnionWith(keysDown);
            keysDown.Clear(); keysDown.UnionWith(queued);
            queued.Clear();
        }

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only button 0 is modelled here: the mouse button queries give false for buttons 1 and 2,
        /// which the engine reports.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && wasHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// GetKey reads the same set as GetKeyDown, so a queued key counts as held for one frame
        /// only; the engine keeps GetKey true for as long as the key is down.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        internal static void ResetAll()
        {
            held = heldLastFrame = null; wasHeld = down = up = false; mouse = Vector3.zero;
            queued.Clear(); keysDown.Clear(); keysUp.Clear(); touches = new Touch[0];
        }
    }
}
