using System;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.PlayerProgress;
using UnityEngine;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>The saved progress the jobs rest on: coins, characters, stories, high score.</summary>
    public class ProgressTests : World
    {
        [Fact]
        public void NewPlayerStartsWithTheInitialCoinsWhichSurviveASaveAndAFreshLoad()
        {
            // A new player starts at 500, so adding 25 makes 525.
            Assert.Equal(500, CoinsProgress.Instance.CurrentCoins);
            CoinsProgress.Instance.AddCoins(25);

            StandIn.Reset();
            Set(typeof(CoinsProgress), "instance", null);

            Assert.Equal(525, CoinsProgress.Instance.CurrentCoins);
            Assert.Equal(525, PlayerPrefs.GetInt("CoinsProgress_CurrentCoins"));
        }

        [Fact]
        public void ConsumingMoreCoinsThanTheBalanceKeepsIt()
        {
            // From 500, ConsumeCoins(501) throws and TryToConsumeCoins(501) returns false, and
            // both leave 500, so spending exactly 500 then succeeds and leaves 0.
            Assert.Throws<Exception>(() => CoinsProgress.Instance.ConsumeCoins(501));
            Assert.False(CoinsProgress.Instance.TryToConsumeCoins(501));
            Assert.True(CoinsProgress.Instance.TryToConsumeCoins(500));
            Assert.Equal(0, CoinsProgress.Instance.CurrentCoins);
        }

        [Fact]
        public void CharacterRules()
        {
            var progress = CharacterProgress.Instance;
            // Prototype 0 is current and unlocked from the start, so unlocking it again throws;
            // prototype 1 is still locked, so upgrading, selecting or pricing it throws.
            Assert.Equal(0, progress.CurrentPrototypeId);
            Assert.True(progress.IsCharacterUnlocked(0));
            Assert.Throws<Exception>(() => progress.UnlockCharacter(0));
            Assert.Throws<Exception>(() => progress.UpgradeCharacter(1));
            Assert.Throws<Exception>(() => progress.SetCurrentCharacter(1));
            Assert.Throws<Exception>(() => progress.GetCharacterNextUpgradeCost(1));

            var prototype = PlayerPrototype.GetPlayerPrototypeById(1);
            progress.UnlockCharacter(1);
            progress.SetCurrentCharacter(1);
            // Once unlocked, the next cost is the prototype's cost for level 1, and after one
            // upgrade its cost for level 2.
            Assert.Equal(prototype.GetUpgradeCost(1), progress.GetCharacterNextUpgradeCost(1));
            progress.UpgradeCharacter(1);
            Assert.Equal(prototype.GetUpgradeCost(2), progress.GetCharacterNextUpgradeCost(1));

            // Upgrades one level at a time, and IsAtMaxLevel stays false at every level below
            // MaxLevel.
            while (progress.GetCharacterLevel(1) < prototype.MaxLevel)
            {
                Assert.False(progress.IsAtMaxLevel(1));
                progress.UpgradeCharacter(1);
            }
            Assert.True(progress.IsAtMaxLevel(1));
            // Selecting prototype 1 is already written to PlayerPrefs without any further call.
            Assert.Equal(1, PlayerPrefs.GetInt("CharacterProgress_CurrentPrototypeId"));
        }

        [Fact]
        public void StoriesAreKeptOnceAndTheFurthestIsTheLargestId()
        {
            var stories = StoryProgress.Instance;
            // -1 means no story has been finished.
            Assert.Equal(-1, stories.FurthestStoryFinished);
            stories.FinishStory(2);
            stories.FinishStory(0);
            stories.FinishStory(2);
            // Finishing 2 a second time adds nothing, and the list keeps finishing order; the
            // furthest is the largest id, 2, not the last one finished, 0.
            Assert.Equal(new[] { 2, 0 }, stories.FinishedStories);
            Assert.Equal(2, stories.FurthestStoryFinished);
            Assert.False(stories.FinishedAllStories);
            // Finishing every id from 0 to TotalStories-1, repeats included, sets
            // FinishedAllStories.
            for (int i = 0; i < StoryProgress.TotalStories; i++)
                stories.FinishStory(i);
            Assert.True(stories.FinishedAllStories);
        }

        [Fact]
        public void EffectTimesGrowWithTheLevelsThatBoostTheirKind()
        {
            var prototype = PlayerPrototype.GetPlayerPrototypeById(0);
            // For prototype 0, levels 0 and 1 give the same Fire time, level 2 raises it, levels 2
            // to 5 share it and level 7 raises it again, so only some levels boost Fire.
            float fire0 = prototype.GetItemEffectiveTime(PowerupKind.Fire, 0);
            Assert.Equal(fire0, prototype.GetItemEffectiveTime(PowerupKind.Fire, 1));
            Assert.True(prototype.GetItemEffectiveTime(PowerupKind.Fire, 2) > fire0);
            Assert.Equal(prototype.GetItemEffectiveTime(PowerupKind.Fire, 2), prototype.GetItemEffectiveTime(PowerupKind.Fire, 5));
            Assert.True(prototype.GetItemEffectiveTime(PowerupKind.Fire, 7) > prototype.GetItemEffectiveTime(PowerupKind.Fire, 5));
            // The ability time is the item time of the prototype's own Ability kind at the same
            // level.
            Assert.Equal(prototype.GetItemEffectiveTime(prototype.Ability, 3), prototype.GetAbilityEffectiveTime(3));
        }

        /// <summary>
        /// Writes a private static field by reflection, used here to drop a cached singleton.
        /// </summary>
        private static void Set(Type type, string field, object value) =>
            type.GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, value);
    }
}
