/*
 * Plays either a clip chosen in the inspector or a clip supplied by the caller, through
 * SoundManager's effect channel and with no effect tag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Sound
{
    [DisallowMultipleComponent]
    public class GeneralEffectSoundTriggerer : MonoBehaviour
    {
        [SerializeField]
        private AudioClip presetEffectSound;
        
        public void TriggerPresetEffect()
        {
            SoundManager.PlayEffect(presetEffectSound);
        }

        public void TriggerEffect(AudioClip audioClip)
        {
            SoundManager.PlayEffect(audioClip);
        }
    }
}
