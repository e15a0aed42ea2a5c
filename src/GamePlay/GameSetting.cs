/*
 * A ScriptableObject asset holding the settings for one run: game mode, story id, road segment
 * group, player prototype and level, story length, starting speed, background music, and whether
 * coins are saved. The static CurrentSetting holds the asset in use so other code can reach it
 * without a reference. Effective-time queries are handed to the player prototype together with the
 * stored player level. IsValid only checks that a prototype is assigned.
 */
using System.Collections.Generic;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.RoadLine;
using UnityEngine;

namespace GALDETRO.GamePlay
{
    [CreateAssetMenu()]
    public class GameSetting : ScriptableObject
    {
        [SerializeField, Header("Game mode")]
        GameMode gameMode;
        [SerializeField] int storyId;
        [SerializeField] RoadSegmentsSceneGroup roadSegmentsSceneGroup;


        [SerializeField, Header("Player")]
        PlayerPrototype playerPrototype;
        /// <summary>
        /// The 0–200 range is enforced only in the inspector; the PlayerLevel setter stores any
        /// value unchanged.
        /// </summary>
        [SerializeField, Range(0, 200)] int playerLevel = 0;



        [SerializeField, Header("Other")]
        float storyLength = 0;


        [Header("")]
        [SerializeField]
        float initialSpeed = 6f;



        [SerializeField, Header("Background music")]
        List<AudioClip> backgroundMusic = new List<AudioClip>();



        [SerializeField, Header("Progress")]
        bool saveCoins = true;
        /// <summary>
        /// A static reference, not serialized, so it stays set across scene loads until it is
        /// reassigned.
        /// </summary>
        private static GameSetting currentSetting = null;



        #region Properties

        public static GameSetting CurrentSetting { get => currentSetting; set => currentSetting = value; }

        public GameMode GameMode { get => gameMode; set => gameMode = value; }

        public int StoryId { get => storyId; set => storyId = value; }

        public int PlayerLevel { get => playerLevel; set => playerLevel = value; }

        public PlayerPrototype PlayerPrototype { get => playerPrototype; set => playerPrototype = value; }

        /// <summary>
        /// Both effective-time methods dereference playerPrototype, so they need IsValid to be
        /// true.
        /// </summary>
        public bool IsValid { get => PlayerPrototype != null; }

        public RoadSegmentsSceneGroup RoadSegmentsSceneGroup { get => roadSegmentsSceneGroup; }

        public float InitialSpeed { get => initialSpeed; }

        public bool SaveCoins { get => saveCoins; }

        public float StoryLength { get => storyLength; }

        #endregion



        public AudioClip GetRandomBackgroundMusic()
        {
            // An empty list yields null, so callers must handle having no clip.
            if (backgroundMusic.Count == 0)
            {
                return null;
            }

            // The integer overload of Random.Range excludes its maximum, so a count of 3 gives
            // index 0, 1 or 2.
            int randomIndex = Random.Range(0, backgroundMusic.Count);

            return backgroundMusic[randomIndex];
        }

        public float GetItemEffectiveTime(PowerupKind powerupKind)
        {
            return playerPrototype.GetItemEffectiveTime(powerupKind, PlayerLevel);
        }

        public float GetAbilityEffectiveTime()
        {
            return playerPrototype.GetAbilityEffectiveTime(PlayerLevel);
        }
    }
}
