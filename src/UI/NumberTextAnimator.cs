/*
 * Counts the number on its Text from From to To over a short time, starting when it is enabled or
 * when From or To is set, and stops on To.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.UI
{
    [RequireComponent(typeof(Text))]
    public class NumberTextAnimator : MonoBehaviour
    {
        [SerializeField]
        private int from;

        [SerializeField]
        private int to;

        [SerializeField, Space]
        private float duration = 1f;

        private Text text;
        private float elapsedTime;

        public int From
        {
            get => from;
            set
            {
                from = value;
                Restart();
            }
        }

        public int To
        {
            get => to;
            set
            {
                to = value;
                Restart();
            }
        }

        private void OnEnable()
        {
            Restart();
        }

        private void Update()
        {
            if (elapsedTime >= duration)
            {
                return;
            }

            // Unscaled, so the count also runs over a paused game.
            elapsedTime += Time.unscaledDeltaTime;
            ShowNumber();
        }

        private void Restart()
        {
            elapsedTime = 0;
            ShowNumber();
        }

        private void ShowNumber()
        {
            if (text == null)
            {
                text = GetComponent<Text>();
            }

            float progress = duration > 0 ? Mathf.Clamp(elapsedTime / duration, 0, 1) : 1;
            text.text = ((int)Mathf.Lerp(from, to, progress)).ToString();
        }
    }
}
