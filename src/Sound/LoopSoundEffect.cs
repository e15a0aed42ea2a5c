/*
 * Repeats one sound effect for as long as looping is on, replaying it each time the clip's length
 * has passed, and stops the last playing instance when looping ends.
 */
using System.Collections;
using UnityEngine;

namespace GALDETRO.Sound
{
    using PlayerProgress;
    public class LoopSoundEffect : MonoBehaviour
    {
        [SerializeField]
        private AudioClip soundEffect;

        private bool loopingFlag;

        public void StartLooping()
        {
            // A second StartLooping while a loop is running is ignored, so one Loop coroutine
            // plays the clip.
            if(loopingFlag)
            {
                return;
            }

            loopingFlag = true;
            StartCoroutine(Loop());
        }

        public void StopLooping()
        {
            loopingFlag = false;
        }

        // Deactivation ends the Loop coroutine, so looping can start again
        private void OnDisable()
        {
            loopingFlag = false;
        }

        private IEnumerator Loop()
        {
            float loopingTimeInterval = soundEffect.length;
            float soundTimeCounter = 0;

            SoundEffectHandler soundEffectHandler = null;

            while (loopingFlag)
            {
                // The counter is reset to exactly 0, so the clip starts on the first frame and
                // then once per clip length.
                if(soundTimeCounter == 0)
                {
                    soundEffectHandler = SoundManager.PlayEffect(soundEffect);
                }

                // Unscaled time keeps the repeat interval the same when Time.timeScale changes,
                // such as while paused.
                soundTimeCounter += Time.unscaledDeltaTime;

                if(soundTimeCounter >= loopingTimeInterval)
                {
                    soundTimeCounter = 0;
                }

                yield return null;
            }

            // StopLooping only clears the flag; the coroutine notices it on the next frame and
            // stops the clip it last started.
            if(soundEffectHandler != null)
            {
                soundEffectHandler.StopSoundEffect();
            }
        }
    }
}
