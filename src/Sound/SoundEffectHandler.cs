/*
 * Wraps the AudioSource that plays an effect, so a caller can stop that playback later.
 */
using UnityEngine;

namespace GALDETRO.Sound
{
    public class SoundEffectHandler
    {
        private AudioSource audioSource;

        public SoundEffectHandler(AudioSource audioSource)
        {
            this.audioSource = audioSource;
        }

        public void StopSoundEffect()
        {
            audioSource.Stop();
        }
    }
}
