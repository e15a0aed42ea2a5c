/*
 * Plays a sound effect through SoundManager whenever the linked button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Sound
{
    [DisallowMultipleComponent]
    public class ButtonEffectSoundTriggerer : MonoBehaviour
    {
        [SerializeField]
        private AudioClip effectSound;

        [SerializeField]
        private Button button;

        private void Awake()
        {
            if(button != null)
            {
                // The listener is added only in Awake; with no button assigned, TriggerEffect can
                // still be called directly.
                button.onClick.AddListener(TriggerEffect);
            }
        }

        public void TriggerEffect()
        {
            SoundManager.PlayEffect(effectSound);
        }

        /// <summary>
        /// Reset runs when the component is added or reset in the editor, and fills the button from
        /// the same object.
        /// </summary>
        private void Reset()
        {
            GetButton();
        }

        private void GetButton()
        {
            button = GetComponent<Button>();
        }
    }
}
