/*
 * Provides a single popup for short messages. The first instance to wake becomes the static
 * Current used by other menu code, and it clears itself when destroyed. ShowMessage sets the text
 * and color and fires the animator's Appear trigger, and the other overloads fix the color to
 * white, red or green.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.MainMenu
{
    public class SmallPopupController : MonoBehaviour
    {
        /* ====== */
        /* Static */
        /* ====== */

        private static SmallPopupController current;

        public static SmallPopupController Current
        {
            get { return current; }
            private set { current = value; }
        }

        private void Awake()
        {
            // A later instance does not replace an existing Current, so while the first one lives,
            // all calls go to it.
            if (Current == null)
            {
                current = this;
            }
        }

        public void OnDestroy()
        {
            // Only the registered instance clears Current, so destroying an extra popup leaves the
            // registered one in place.
            if (Current == this)
            {
                Current = null;
            }
        }

        [SerializeField]
        private Animator animator;

        /* ========= */
        /* Text Part */
        /* ========= */

        [SerializeField, Space]
        private Text text;

        public void ShowMessage(string message, Color color)
        {
            text.text = message;
            text.color = color;

            animator.SetTrigger("Appear");
        }

        public void ShowMessage(string message)
        {
            ShowMessage(message, Color.white);
        }

        public void ShowMessageRed(string message)
        {
            ShowMessage(message, Color.red);
        }

        public void ShowMessageGreen(string message)
        {
            ShowMessage(message, Color.green);
        }
    }
}
