/*
 * Static front for sound: every call forwards to SoundPlayer.Instance. On/off switches become
 * volume scales of 1 or 0, and any scale above 0 reads as on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Sound
{
    using PlayerProgress;

    public static class SoundManager
    {
        /// <summary>
        /// Returns the handler from SoundPlayer, which callers such as LoopSoundEffect keep so they
        /// can stop the effect.
        /// </summary>
        public static SoundEffectHandler PlayEffect(AudioClip audioClip, string effectTag = null)
        {
            return SoundPlayer.Instance.PlayEffect(audioClip, effectTag);
        }

        public static void SetVolumeForEffectTag(string effectTag, bool on)
        {
            SoundPlayer.Instance.SetEffectTagVolumeScale(effectTag, on ? 1:0);

            // After one tag changes, effects that are globally on get their scale applied again as
            // 1 with the flag true.
            if(EffectOn)
            {
                SoundPlayer.Instance.SetEffectVolumeScale(1, true);
            }
        }

        public static bool IsEffectTagOn(string effectTag)
        {
            return SoundPlayer.Instance.GetEffectTagVolumeScale(effectTag) > 0;
        }

        public static void PlayBackground(AudioClip audioClip, bool loop)
        {
            SoundPlayer.Instance.PlayBackground(audioClip, loop);
        }

        public static void PlayBackground(AudioClip[] audioClips, bool loop)
        {
            SoundPlayer.Instance.PlayBackground(audioClips, loop);
        }

        public static bool EffectOn
        {
            get => SoundPlayer.Instance.EffectVolumeScale > 0;
            // Turning effects on passes 1 and false; turning them off passes 0 and true.
            set => SoundPlayer.Instance.SetEffectVolumeScale(value ? 1:0, !value);
        }

        public static bool BackgroundOn
        {
            get => SoundPlayer.Instance.BackgroundVolumeScale > 0;
            set => SoundPlayer.Instance.SetBackgroundVolumeScale(value ? 1:0);
        }
    }
}
