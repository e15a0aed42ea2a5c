/*
 * Keeps which character is selected and the level of every unlocked character, and mirrors both
 * into PlayerPrefs. A single instance, created lazily, loads the saved values on first access; if
 * none exist it seeds character 0 at level 0 and saves that. Each public change (unlock, upgrade,
 * select) updates the in-memory dictionary and then rewrites the whole saved set, so the stored
 * copy matches memory once a call returns. Queries for a character's level, cost or cap go through
 * AssertCharacterUnlocked and throw for ids not in the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

using GALDETRO.GamePlay.Player;
using System;

namespace GALDETRO.PlayerProgress
{
    using PresetData;

    public class CharacterProgress
    {
        private const string CurrentPrototypeIdKey = "CharacterProgress_CurrentPrototypeId";
        private const string CharacterLevelKey = "CharacterProgress_CharacterLevel";
        private const string CharacterIdKey = "CharacterProgress_CharacterId";
        private const string UnlockedCharactersCountKey = "CharacterProgress_UnlockedCharactersCount";

        private int currentPrototypeId;
        /// <summary>
        /// Maps character id to level; a key being present is what makes a character unlocked.
        /// </summary>
        private Dictionary<int, int> charactersLevels;

        private CharacterProgress()
        {
            // Loading succeeds only when the selected-id key exists; otherwise defaults are
            // created and written at once so the next launch finds them.
            if (!LoadData())
            {
                CreateNewData();
                SaveData();
            }
        }

        private static CharacterProgress instance = null;
        public static CharacterProgress Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }

                // Built on first access; every later access returns the same object.
                instance = new CharacterProgress();
                return instance;
            }
            private set => instance = value;
        }

        public int CurrentPrototypeId
        {
            get => currentPrototypeId;
            private set => currentPrototypeId = value;
        }

        public Dictionary<int, int> CharactersLevels
        {
            get => charactersLevels;
            private set => charactersLevels = value;
        }

        /// <summary>
        /// Throws if the selected id is missing from the dictionary; SetCurrentCharacter only
        /// accepts unlocked ids, so this holds for data written through this class.
        /// </summary>
        public int CurrentCharacterLevel => CharactersLevels[CurrentPrototypeId];
        public PlayerPrototype CurrentPlayerPrototype => PlayerPrototype.GetPlayerPrototypeById(CurrentPrototypeId);

        //==================================================

        public void ApplyPreset(CharacterProgressPreset preset)
        {

        }

        /// <summary>
        /// Adds the character at level 0; unlocking an id that is already present throws instead of
        /// resetting its level.
        /// </summary>
        public void UnlockCharacter(int characterId)
        {
            if (CharactersLevels.ContainsKey(characterId))
            {
                throw new Exception("Try to unlock an unlocked character.");
            }

            CharactersLevels.Add(characterId, 0);
            SaveData();
        }

        /// <summary>
        /// No MaxLevel check is made here; IsAtMaxLevel is the separate query for that.
        /// </summary>
        public void UpgradeCharacter(int characterId)
        {
            AssertCharacterUnlocked(characterId);
            CharactersLevels[characterId]++;
            SaveData();
        }

        public void SetCurrentCharacter(int characterId)
        {
            AssertCharacterUnlocked(characterId);
            CurrentPrototypeId = characterId;
            SaveData();
        }

        /// <summary>
        /// Asks the prototype for the cost of the next level: a character at level 2 yields
        /// GetUpgradeCost(3).
        /// </summary>
        public int GetCharacterNextUpgradeCost(int characterId)
        {
            AssertCharacterUnlocked(characterId);

            int currentLevel = CharactersLevels[characterId];
            PlayerPrototype character = PlayerPrototype.GetPlayerPrototypeById(characterId);

            return character.GetUpgradeCost(currentLevel + 1);
        }

        public int GetCharacterLevel(int characterId)
        {
            AssertCharacterUnlocked(characterId);

            return CharactersLevels[characterId];
        }

        public bool IsAtMaxLevel(int characterId)
        {
            AssertCharacterUnlocked(characterId);

            int currentLevel = CharactersLevels[characterId];
            PlayerPrototype character = PlayerPrototype.GetPlayerPrototypeById(characterId);

            return currentLevel >= character.MaxLevel;
        }

        public bool IsCharacterUnlocked(int characterId)
        {
            return CharactersLevels.ContainsKey(characterId);
        }

        //==================================================

        private bool LoadData()
        {
            if(!PlayerPrefs.HasKey(CurrentPrototypeIdKey))
            {
                return false;
            }

            CurrentPrototypeId = PlayerPrefs.GetInt(CurrentPrototypeIdKey);

            LoadCharactersLevels();

            return true;
        }

        private void LoadCharactersLevels()
        {
            // A missing count key reads as 0, which leaves the dictionary empty.
            int charactersNumber = PlayerPrefs.GetInt(UnlockedCharactersCountKey);
            CharactersLevels = new Dictionary<int, int>();

            for (int index = 0; index < charactersNumber; index++)
            {
                // Each id and its level are stored under parallel keys ending in the same index,
                // so pair i is read from CharacterProgress_CharacterId{i} and
                // CharacterProgress_CharacterLevel{i}.
                int charcterId = PlayerPrefs.GetInt($"{CharacterIdKey}{index}");
                int characterLevel = PlayerPrefs.GetInt($"{CharacterLevelKey}{index}");
                CharactersLevels.Add(charcterId, characterLevel);
            }
        }

        private void SaveData()
        {
            PlayerPrefs.SetInt(CurrentPrototypeIdKey, CurrentPrototypeId);

            SaveCharactersLevels();

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Writes the count, then one id/level pair per index in dictionary enumeration order. For
        /// {0:2, 3:0} that is count 2, CharacterId0 = 0, CharacterLevel0 = 2, CharacterId1 = 3,
        /// CharacterLevel1 = 0. Keys left from a larger earlier count stay in place but are never
        /// read, because loading stops at the count.
        /// </summary>
        private void SaveCharactersLevels()
        {
            PlayerPrefs.SetInt(UnlockedCharactersCountKey, CharactersLevels.Count);

            int characterIndex = 0;
            foreach (var characterId in CharactersLevels.Keys)
            {
                PlayerPrefs.SetInt($"{CharacterIdKey}{characterIndex}", characterId);
                PlayerPrefs.SetInt($"{CharacterLevelKey}{characterIndex}", CharactersLevels[characterId]);
                characterIndex++;
            }
        }

        private void CreateNewData()
        {
            CurrentPrototypeId = 0;
            // Fresh progress has character 0 unlocked at level 0 and selected.
            CharactersLevels = new Dictionary<int, int>()
            {
                { 0, 0 }
            };
        }

        private void AssertCharacterUnlocked(int characterId)
        {
            if (!charactersLevels.ContainsKey(characterId))
            {
                throw new Exception("CharacterProgress: the given character Id is not unlocked");
            }
        }
    }
}
