/*
 * Checks the menu side: intro comics gating the tutorial, menu content built from saved progress,
 * launching a story with the chosen character, the endless lock, sound toggles, character
 * purchases, and replaying the intro. OpenMenu is the shared precondition. Tests seed the
 * StoryProgress, CoinsProgress and CharacterProgress singletons before or after opening the menu.
 * They then check named buttons, texts and the active scene.
 */
using System.Linq;
using GALDETRO.GamePlay;
using GALDETRO.Host;
using GALDETRO.PlayerProgress;
using GALDETRO.Sound;
using GALDETRO.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Intro, menu content, story launch, endless lock, sound, characters, replaying the intro.</summary>
    public class MenuTests : World
    {
        private static string ActiveScene => SceneManager.GetActiveScene().name;

        private static bool Interactable(string name) => Find<Button>(name).interactable;

        /// <summary>
        /// Marks the intro shown and the tutorial passed, so loading Intro must forward to MainMenu
        /// within half a second; without either flag the comics or the tutorial would come first
        /// instead.
        /// </summary>
        private static void OpenMenu()
        {
            PlayerPrefs.SetInt("ShowedIntroComics", 1);
            TutorialProgress.Instance.SetPassed();
            Load(Scenes.Intro);
            Frames(0.5f);
            Assert.Equal(Scenes.MainMenu, ActiveScene);
        }

        [Fact]
        public void IntroIsShownOnceThenTheTutorialRunsUntilPassedThenTheMenuOpens()
        {
            Load(Scenes.Intro);
            Assert.NotNull(Find<Button>("Next"));
            Click("Next");
            // One Next and then Skip finish the comics.
            Click("Skip");
            Frames(1f);
            Assert.True(PlayerPrefs.HasKey("ShowedIntroComics"));
            Assert.Equal(GameMode.Tutorial, GameSetting.CurrentSetting.GameMode);
            // The tutorial is reached through the GamePlayPreloader scene.
            Assert.Contains(StandIn.LoadedScenes, s => s.name == Scenes.GamePlayPreloader);

            // On a second load the comics are not shown again, so there is no Skip button, but the
            // tutorial still runs because it has not been passed.
            Load(Scenes.Intro);
            Frames(1f);
            Assert.Null(Find<Button>("Skip"));
            Assert.Equal(GameMode.Tutorial, GameSetting.CurrentSetting.GameMode);

            // Once the tutorial is marked passed, Intro leads straight to the menu.
            OpenMenu();
        }

        [Fact]
        public void MenuShowsCoinsMapsEndlessLeaderboardAndCharacterContentAndRefreshes()
        {
            OpenMenu();
            // A fresh profile starts with 500 coins.
            Assert.Equal("500", TextOf("Coins"));
            Assert.True(Interactable("Map0"));
            // With no story finished, only Map0 is open and Endless shows its locked button
            // instead.
            Assert.False(Interactable("Map1"));
            Assert.False(Interactable("Endless"));
            Assert.NotNull(Find<Button>("LockedEndless"));
            Assert.False(Interactable("Leaderboard"));
            Assert.Equal("300", TextOf("UpgradeCost0"));
            // The unlock cost is read from prototype 1 itself rather than fixed in the test.
            Assert.Equal(PlayerPrototypeCost(1).ToString(), TextOf("UnlockCost1"));

            CoinsProgress.Instance.AddCoins(100);
            StoryProgress.Instance.FinishStory(0);
            // Refresh is called before checking, so the new values appear: 500 + 100 = 600 coins,
            // and Map1 opens after story 0 is finished.
            Find<ContentRefresher>().Refresh();
            Assert.Equal("600", TextOf("Coins"));
            Assert.True(Interactable("Map1"));
        }

        private static int PlayerPrototypeCost(int id) => GamePlay.Player.PlayerPrototype.GetPlayerPrototypeById(id).CharacterCost;

        [Fact]
        public void PlayLaunchesTheSelectedStoryWithTheSelectedCharacter()
        {
            // Finishing stories 0 and 1 opens Map2.
            StoryProgress.Instance.FinishStory(0);
            StoryProgress.Instance.FinishStory(1);
            OpenMenu();
            Click("Map2");
            Click("Play");
            Frames(1f);

            var setting = GameSetting.CurrentSetting;
            Assert.Equal(GameMode.Story, setting.GameMode);
            Assert.Equal(2, setting.StoryId);
            // Must be the very same prototype instance that CharacterProgress holds.
            Assert.Same(CharacterProgress.Instance.CurrentPlayerPrototype, setting.PlayerPrototype);
            Assert.Equal(CharacterProgress.Instance.CurrentCharacterLevel, setting.PlayerLevel);
            Assert.Contains(StandIn.LoadedScenes, s => s.name == Scenes.GamePlayPreloader);
        }

        [Fact]
        public void EndlessIsLockedBehindAPopupUntilAllStoriesAreFinished()
        {
            OpenMenu();
            Click("LockedEndless");
            // The popup explains that the stories must be finished first.
            Assert.Contains("stories", TextOf("PopupText"));

            for (int i = 0; i < StoryProgress.TotalStories; i++)
                StoryProgress.Instance.FinishStory(i);
            // The menu is loaded again so it is rebuilt from the new progress.
            Load(Scenes.MainMenu);
            Assert.Null(Find<Button>("LockedEndless"));
            Assert.True(Interactable("Endless"));
        }

        [Fact]
        public void SoundTogglesTurnMusicAndEffectsOffAndOnAndButtonsClick()
        {
            OpenMenu();
            Click("Music");
            // Each toggle switches its volume scale between 0 and 1, so two clicks bring it back.
            Assert.Equal(0f, SoundPlayer.Instance.BackgroundVolumeScale);
            Click("Effects");
            Assert.Equal(0f, SoundPlayer.Instance.EffectVolumeScale);
            Click("Music");
            Click("Effects");
            Assert.Equal(1f, SoundPlayer.Instance.BackgroundVolumeScale);
            Assert.Equal(1f, SoundPlayer.Instance.EffectVolumeScale);

            // Checks lastPlayed across every AudioSource on the player; the ?. covers sources that
            // never played anything.
            var played = SoundPlayer.Instance.GetComponents<AudioSource>().Select(s => s.lastPlayed?.name).ToArray();
            Assert.Contains("MainMenuMusic", played);
            Click("BuyCoins0");
            Assert.Contains("ButtonClick", SoundPlayer.Instance.GetComponents<AudioSource>().Select(s => s.lastPlayed?.name));
        }

        [Fact]
        public void CharactersAreUnlockedUpgradedToTheCapAndSelectedWithCoins()
        {
            // Enough coins for the unlock and every upgrade.
            CoinsProgress.Instance.AddCoins(100000);
            OpenMenu();
            int coins = CoinsProgress.Instance.CurrentCoins;

            // Unlocking takes exactly the prototype's cost and removes the Unlock1 button.
            Click("Unlock1");
            Assert.Equal(coins - PlayerPrototypeCost(1), CoinsProgress.Instance.CurrentCoins);
            Assert.Null(Find<Button>("Unlock1"));
            Click("Select1");
            Assert.Equal(1, PlayerPrefs.GetInt("CharacterProgress_CurrentPrototypeId"));
            // Selecting character 1 brings up Select0, so the earlier character can be picked
            // again.
            Assert.NotNull(Find<Button>("Select0"));

            var prototype = GamePlay.Player.PlayerPrototype.GetPlayerPrototypeById(1);
            // MaxLevel clicks take the character from level 0 to the cap.
            for (int level = 0; level < prototype.MaxLevel; level++)
                Click("Upgrade1");
            Assert.Equal("Max", TextOf("UpgradeCost1"));
            int atCap = CoinsProgress.Instance.CurrentCoins;
            // A click at the cap costs nothing and leaves the level at MaxLevel.
            Click("Upgrade1");
            Assert.Equal(prototype.MaxLevel, PlayerPrefs.GetInt("CharacterProgress_CharacterLevel1"));
            Assert.Equal(atCap, CoinsProgress.Instance.CurrentCoins);
        }

        [Fact]
        public void ShowIntroReplaysTheComicsAndReturnsToTheMenu()
        {
            OpenMenu();
            Click("ShowIntro");
            Frames(1f);
            // ShowIntro opens the comics again even though they were already seen, and Skip goes
            // back to the menu.
            Assert.Equal(Scenes.Intro, ActiveScene);
            Click("Skip");
            Frames(1f);
            Assert.Equal(Scenes.MainMenu, ActiveScene);
        }
    }
}
