/*
 * The one object that plays sound. It creates itself on first use and is kept across scene loads,
 * so the volume scales and the background music outlive each scene. Effects play on audio sources
 * it owns, an idle one being reused before a new one is added; each effect's volume is the effect
 * volume scale times the scale of its tag (1 for an unknown or missing tag). Background music plays
 * on a source of its own, a single clip or a list of clips in turn; a null clip stops it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.Sound
{
    [DisallowMultipleComponent]
    public class SoundPlayer : MonoBehaviour
    {
        private const string SoundPlayerObjectName = "SoundPlayer";

        private static SoundPlayer instance = null;

        private float effectVolumeScale = 1;
        private float backgroundVolumeScale = 1;
        private Dictionary<string, float> effectTagVolumeScales = new Dictionary<string, float>();

        private AudioSource backgroundSource;
        private List<AudioSource> effectSources = new List<AudioSource>();
        private Dictionary<AudioSource, string> effectSourceTags = new Dictionary<AudioSource, string>();

        private AudioClip[] backgroundPlaylist;
        private int backgroundPlaylistIndex;
        private bool backgroundPlaylistLoop;

        #region Properties

        public static SoundPlayer Instance
        {
            get
            {
                if (instance == null)
                {
                    // Awake, run by AddComponent, registers the new player and keeps it.
                    GameObject soundPlayerObject = new GameObject(SoundPlayerObjectName);
                    instance = soundPlayerObject.AddComponent<SoundPlayer>();
                }

                return instance;
            }
        }

        public float EffectVolumeScale { get => effectVolumeScale; }

        public float BackgroundVolumeScale { get => backgroundVolumeScale; }

        #endregion

        private void Awake()
        {
            // A second player (one placed in a scene after the first was created) gives way.
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }

            instance = this;
            DontDestroyOnLoad(gameObject);
            CreateBackgroundSource();
        }

        private void Update()
        {
            // Moves a list of background clips on to its next clip when the current one ends.
            if (backgroundPlaylist != null && !backgroundSource.isPlaying)
            {
                PlayNextBackgroundClip();
            }
        }

        #region Effects

        public SoundEffectHandler PlayEffect(AudioClip audioClip, string effectTag)
        {
            AudioSource source = GetIdleEffectSource();

            effectSourceTags[source] = effectTag;
            source.clip = audioClip;
            source.loop = false;
            source.volume = GetEffectVolume(effectTag);
            source.Play();

            return new SoundEffectHandler(source);
        }

        public void SetEffectTagVolumeScale(string effectTag, float volumeScale)
        {
            effectTagVolumeScales[TagKey(effectTag)] = volumeScale;
            ApplyEffectVolumes();
        }

        public float GetEffectTagVolumeScale(string effectTag)
        {
            float volumeScale;

            if (effectTagVolumeScales.TryGetValue(TagKey(effectTag), out volumeScale))
            {
                return volumeScale;
            }

            return 1;
        }

        /// <summary>
        /// With stopPlayingEffects set, the effects now playing stop; otherwise they take the new
        /// volume.
        /// </summary>
        public void SetEffectVolumeScale(float volumeScale, bool stopPlayingEffects)
        {
            effectVolumeScale = volumeScale;

            if (stopPlayingEffects)
            {
                foreach (AudioSource source in effectSources)
                {
                    source.Stop();
                }
            }

            ApplyEffectVolumes();
        }

        private AudioSource GetIdleEffectSource()
        {
            foreach (AudioSource source in effectSources)
            {
                if (!source.isPlaying)
                {
                    return source;
                }
            }

            AudioSource newSource = gameObject.AddComponent<AudioSource>();
            effectSources.Add(newSource);

            return newSource;
        }

        private float GetEffectVolume(string effectTag)
        {
            return effectVolumeScale * GetEffectTagVolumeScale(effectTag);
        }

        private void ApplyEffectVolumes()
        {
            foreach (AudioSource source in effectSources)
            {
                source.volume = GetEffectVolume(effectSourceTags[source]);
            }
        }

        private static string TagKey(string effectTag)
        {
            // Effects played without a tag share the empty key.
            return effectTag ?? string.Empty;
        }

        #endregion

        #region Background

        public void SetBackgroundVolumeScale(float volumeScale)
        {
            backgroundVolumeScale = volumeScale;
            backgroundSource.volume = volumeScale;
        }

        public void PlayBackground(AudioClip audioClip, bool loop)
        {
            backgroundPlaylist = null;

            if (audioClip == null)
            {
                StopBackground();
                return;
            }

            // The same clip asked again (a scene reloaded) keeps playing instead of restarting.
            if (backgroundSource.clip == audioClip && backgroundSource.isPlaying)
            {
                backgroundSource.loop = loop;
                return;
            }

            StartBackgroundClip(audioClip, loop);
        }

        /// <summary>
        /// Plays the clips in order, from the first again after the last when loop is set. Null
        /// entries are skipped; with no clip at all the music stops.
        /// </summary>
        public void PlayBackground(AudioClip[] audioClips, bool loop)
        {
            List<AudioClip> playlist = new List<AudioClip>();

            if (audioClips != null)
            {
                foreach (AudioClip audioClip in audioClips)
                {
                    if (audioClip != null)
                    {
                        playlist.Add(audioClip);
                    }
                }
            }

            if (playlist.Count == 0)
            {
                backgroundPlaylist = null;
                StopBackground();
                return;
            }

            backgroundPlaylist = playlist.ToArray();
            backgroundPlaylistIndex = 0;
            backgroundPlaylistLoop = loop;
            PlayNextBackgroundClip();
        }

        private void PlayNextBackgroundClip()
        {
            if (backgroundPlaylistIndex >= backgroundPlaylist.Length)
            {
                if (!backgroundPlaylistLoop)
                {
                    backgroundPlaylist = null;
                    return;
                }

                backgroundPlaylistIndex = 0;
            }

            AudioClip audioClip = backgroundPlaylist[backgroundPlaylistIndex];
            backgroundPlaylistIndex++;

            StartBackgroundClip(audioClip, false);
        }

        private void StartBackgroundClip(AudioClip audioClip, bool loop)
        {
            backgroundSource.Stop();
            backgroundSource.clip = audioClip;
            backgroundSource.loop = loop;
            backgroundSource.volume = backgroundVolumeScale;
            backgroundSource.Play();
        }

        private void StopBackground()
        {
            backgroundSource.Stop();
            backgroundSource.clip = null;
        }

        private void CreateBackgroundSource()
        {
            backgroundSource = gameObject.AddComponent<AudioSource>();
        }

        #endregion
    }
}
