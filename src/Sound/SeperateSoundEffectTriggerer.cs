/*
 * Plays its clip once on its own assigned AudioSource, outside SoundManager, so it can overlap
 * other sounds on that source.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Sound
{
    public class SeperateSoundEffectTriggerer : MonoBehaviour
    {
        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private AudioClip audioClip;

        public void TriggerPreset()
        {
            audioSource.PlayOneShot(audioClip);
        }
    }
}
