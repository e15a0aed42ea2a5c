/*
 * Starts a configured background clip through SoundManager when the object wakes, if playAtWake is
 * set, and offers a public method to stop background music.
 */
using UnityEngine;

namespace GALDETRO.Sound
{
    public class BackgroundMusicTriggerer : MonoBehaviour
    {
        [SerializeField]
        private AudioClip backgroundMusic;

        [SerializeField]
        private bool loop = true;

        [SerializeField]
        private bool playAtWake = true;

        //===========================

        private void Awake()
        {
            if (playAtWake)
            {
                PlayBackgroundMusic();
            }
        }

        private void PlayBackgroundMusic()
        {
            SoundManager.PlayBackground(backgroundMusic, loop);
        }

        public void StopBackgroundMusic()
        {
            // Passes a one-element array with no clip in its slot, with looping off, to the array
            // overload of PlayBackground.
            SoundManager.PlayBackground(new AudioClip[1], false);
        }
    }
}
