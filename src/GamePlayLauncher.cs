/*
 * Starts a game: builds a new GameSetting by cloning the template held for the chosen mode (and
 * story), writes the chosen mode, story, character and level into the clone, makes it the current
 * setting and loads the gameplay preloader scene through its SceneLoader. The loader's flags are
 * left as the caller set them, so a caller may hold the scene back and activate it later.
 */
using System;
using System.Collections.Generic;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.Player;
using GALDETRO.PlayerProgress;
using UnityEngine;

namespace GALDETRO
{
    public class GamePlayLauncher : MonoBehaviour
    {
        private const string GamePlayPreloaderSceneName = "Scenes/GamePlayPreloader";

        [SerializeField]
        private SceneLoader sceneLoader;

        [SerializeField, Header("Setting templates"), Space]
        private GameSetting tutorialSettingTemplate;

        [SerializeField]
        private GameSetting endlessSettingTemplate;

        [SerializeField]
        private GameSetting testSettingTemplate;

        /// <summary>
        /// Indexed by story id.
        /// </summary>
        [SerializeField]
        private List<GameSetting> storySettingTemplates = new List<GameSetting>();

        private GameMode gameMode;
        private int storyId;
        private int playerLevel;
        private PlayerPrototype playerPrototype;

        #region Properties

        public GameMode GameMode { get => gameMode; set => gameMode = value; }

        public int StoryId { get => storyId; set => storyId = value; }

        public int PlayerLevel { get => playerLevel; set => playerLevel = value; }

        public PlayerPrototype PlayerPrototype { get => playerPrototype; set => playerPrototype = value; }

        public SceneLoader SceneLoader { get => sceneLoader; }

        #endregion

        public void StartLaunchingStoryMode(int storyId)
        {
            GameMode = GameMode.Story;
            StoryId = storyId;

            TakeCurrentCharacter();
            StartLaunchingGamePlaySceneByBuildingNewSetting();
        }

        public void StartLaunchingTutorialMode()
        {
            GameMode = GameMode.Tutorial;

            TakeCurrentCharacter();
            StartLaunchingGamePlaySceneByBuildingNewSetting();
        }

        public void StartLaunchingGamePlaySceneByBuildingNewSetting()
        {
            GameSetting newSetting = Instantiate(GetSettingTemplate());

            newSetting.GameMode = GameMode;
            newSetting.StoryId = StoryId;
            newSetting.PlayerPrototype = PlayerPrototype;
            newSetting.PlayerLevel = PlayerLevel;

            GameSetting.CurrentSetting = newSetting;

            sceneLoader.SceneName = GamePlayPreloaderSceneName;
            sceneLoader.StartLoading();
        }

        /// <summary>
        /// The selected character and its level, as the main menu's endless button takes them.
        /// </summary>
        private void TakeCurrentCharacter()
        {
            PlayerPrototype = CharacterProgress.Instance.CurrentPlayerPrototype;
            PlayerLevel = CharacterProgress.Instance.CurrentCharacterLevel;
        }

        private GameSetting GetSettingTemplate()
        {
            switch (GameMode)
            {
                case GameMode.Tutorial: return tutorialSettingTemplate;
                case GameMode.Story: return storySettingTemplates[StoryId];
                case GameMode.Endless: return endlessSettingTemplate;
                case GameMode.Test: return testSettingTemplate;
                default: throw new Exception("GamePlayLauncher does not cover all GameMode.");
            }
        }
    }
}
