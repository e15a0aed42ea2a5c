/*
 * Checks player mechanics on the story roads. Taps drive the player's state machine through jump,
 * double jump, fall, dive and flip; the tests also cover death and game over, shield, magnet and
 * immortality, road-line burns, the fire stone, the skill bar and water ability, other powerups,
 * the pet's bonus trip, and pooled explosions. Expected coin counts and positions rest on the
 * fixed layout of each story's road, so changing a road's content changes these numbers. RunWhile
 * and RunUntil bound every wait, so a broken state machine fails instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.Pet;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Player.StateMachine;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.Powerup.Fire;
using GALDETRO.GamePlay.Progress;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.PlayerProgress;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Controls, collisions, powerups and abilities, pet bonus, pooled explosions, on the host's story roads.</summary>
    public class PlayerTests : World
    {
        // Story 0's road: coins at x 12-15.6, a rock at 19 under the coin arc of a jump, rocks at 34 and 49.7.

        private static PlayerInformation Info => Find<PlayerInformation>();
        private static PlayerState State => Player.CurrentState;
        private static float Y => Player.transform.position.y;
        /// <summary>
        /// A name counts as shown only when Find returns a Transform for it.
        /// </summary>
        private static bool Shown(string name) => Find<Transform>(name) != null;

        /// <summary>The names of the pet's active states.</summary>
        private static string[] PetStates => StandIn.Objects
            .Where(o => o.activeInHierarchy && o.transform.parent?.name == "PetStates").Select(o => o.name).ToArray();

        /// <summary>Seconds the condition keeps holding.</summary>
        private static float RunWhile(Func<bool> condition)
        {
            // Counts in Step slices and stops at 30 s, so a condition that never ends gives about
            // 30 instead of hanging.
            float t = 0;
            for (; condition() && t < 30; t += Step)
                StandIn.Frame(Step);
            return t;
        }

        [Fact]
        public void TapsMakeThePlayerJumpDoubleJumpFallAndDiveUnderTheRoadAndBack()
        {
            Launch(GameMode.Story, 0);

            Click("TapUp");
            Assert.Equal(PlayerState.Jump, State);
            Frames(0.2f);
            // Within 0.2 s the jump has lifted the player above y 1.
            Assert.True(Y > 1f);
            Click("TapUp");
            Assert.Equal(PlayerState.DoubleJump, State);
            float peak = 0;
            Assert.True(RunUntil(() => { peak = Math.Max(peak, Y); return State == PlayerState.Fall; }));
            Assert.True(RunUntil(() => State == PlayerState.Run));
            // A peak above 5 proves the second tap added height.
            Assert.True(peak > 5f, "a single jump peaks at 3.9");
            // The player lands back on the road at exactly y 0.
            Assert.Equal(0f, Y);

            Click("TapUp");
            Frames(0.2f);
            // TapDown during a jump starts a dive, which ends in a flip under the road: the
            // flipped flag is set, y scale is negative and y is still 0.
            Click("TapDown");
            Assert.Equal(PlayerState.Dive, State);
            Assert.True(RunUntil(() => State == PlayerState.Flip));
            Assert.True(RunUntil(() => State == PlayerState.Run));
            Assert.True(Info.Flipped);
            Assert.True(Player.transform.localScale.y < 0);
            Assert.Equal(0f, Y);

            // TapUp while flipped flips the player back above the road.
            Click("TapUp");
            Assert.Equal(PlayerState.Flip, State);
            Assert.True(RunUntil(() => State == PlayerState.Run));
            Assert.False(Info.Flipped);
            Assert.True(Player.transform.localScale.y > 0);
        }

        [Fact]
        public void EachStateTakesOnlyTheTapsItsMoveAllows()
        {
            Launch(GameMode.Story, 0);

            Click("TapUp");
            Click("TapUp");
            // Start and peak are taken from the double jump, so a third jump would push the peak
            // past start + 4.5.
            float start = Y, peak = Y;
            Frames(0.3f);
            Click("TapUp");
            Assert.True(RunUntil(() => { peak = Math.Max(peak, Y); return State == PlayerState.Fall; }));
            Assert.True(peak < start + 4.5f, "a double jump rises 3.9; a third jump would rise again");
            // A tap while falling after a double jump is ignored.
            Click("TapUp");
            Assert.Equal(PlayerState.Fall, State);
            Assert.True(RunUntil(() => State == PlayerState.Run));

            // TapDown on the road starts a flip, and neither tap is taken until it ends.
            Click("TapDown");
            Assert.Equal(PlayerState.Flip, State);
            Click("TapUp");
            Click("TapDown");
            Assert.Equal(PlayerState.Flip, State);
            Assert.True(RunUntil(() => State == PlayerState.Run));
            // Once flipped, TapDown does nothing more.
            Click("TapDown");
            Assert.Equal(PlayerState.Run, State);
            Assert.True(Info.Flipped);
            Click("TapUp");
            Assert.True(RunUntil(() => State == PlayerState.Run && !Info.Flipped));

            // Falling from a single jump still allows the double jump.
            Click("TapUp");
            Assert.True(RunUntil(() => State == PlayerState.Fall));
            Click("TapUp");
            Assert.Equal(PlayerState.DoubleJump, State);
            Assert.True(RunUntil(() => State == PlayerState.Run));

            Click("TapUp");
            Frames(0.2f);
            Click("TapDown");
            // Taps during a dive are ignored until it ends.
            Click("TapUp");
            Click("TapDown");
            Assert.Equal(PlayerState.Dive, State);
        }

        [Fact]
        public void CoinsAreCountedAndADeadlyObstacleKillsThePlayerAndEndsTheGame()
        {
            Launch(GameMode.Story, 0);

            // Running without taps, the player picks up the 4 coins at 12–15.6 and then dies on
            // the rock at 19.
            Assert.True(RunUntil(() => !Info.Alive));
            Assert.Equal(4, Find<CoinProgress>().Coins);
            Assert.Equal("4", Find<Text>("HudCoins").text);
            Assert.Equal(PlayerState.Die, State);
            Assert.True(Shown("DieParticles"));
            // The game-over panel waits for the death to play out.
            Assert.False(Shown("GameOverPanel"));

            // About 2 s later the player stops, the panel shows and the controls are hidden.
            Frames(2.1f);
            Assert.Equal(PlayerState.Stop, State);
            Assert.True(Shown("GameOverPanel"));
            Assert.False(Shown("Controls"));
            Assert.Equal(GameState.Over, GameController.Current.GameState);
        }

        [Fact]
        public void MagnetShieldAndImmortalitySaveThePlayerAndTwoBurnsOfTheRoadLineDropHim()
        {
            Launch(GameMode.Story, 0);
            var handler = Find<PlayerCollisionHandler>();
            var roadLine = Find<RoadLineController>();
            // Fires collision events straight into the handler with an empty parameter, without
            // needing an obstacle on the road.
            void Hit(PlayerCollisionEvent hit) => handler.TriggerPlayerCollisionEvent(hit, new GaldetroEventParameter());

            Info.AddMagneticTime(10f); // pulls in the coin arc too
            Info.AddOneTimeImmortality(); // spent on the rock at 19, leaving 2 s of immortality
            Assert.True(Shown("SandShield"));
            Assert.True(RunUntil(() => Player.transform.position.x > 19.5f));
            Assert.Equal(PlayerState.Run, State);
            // The magnet gathers 10 coins instead of the 4 that a plain run gets.
            Assert.Equal(10, Find<CoinProgress>().Coins);
            Assert.Equal(0, Info.OneTimeImmortalityCount);
            Assert.False(Shown("SandShield"));
            Assert.True(Info.Immortal);

            Info.AddOneTimeImmortality(); // kept: the immortal player needs no charge for these hits
            Hit(PlayerCollisionEvent.HitDeadlyObstacle);
            Hit(PlayerCollisionEvent.HitSemiDeadlyObstacle);
            // Hits taken while immortal leave the charge unspent.
            Assert.Equal(1, Info.OneTimeImmortalityCount);
            // The charge is removed so the next semi-deadly hit burns the road line instead.
            Info.DecreaseOneTimeImmortality();
            Frames(2f);
            Assert.Equal(PlayerState.Run, State);
            Assert.Equal(7f, roadLine.SafeDistance);

            Hit(PlayerCollisionEvent.HitSemiDeadlyObstacle); // 2 s of immortality again
            Frames(2.1f);
            Assert.Equal(PlayerState.Run, State);
            // Each burn lowers SafeDistance: 7 before, 2 after the first, and -1.5 after the
            // second.
            Assert.Equal(2f, roadLine.SafeDistance);
            Hit(PlayerCollisionEvent.HitSemiDeadlyObstacle);
            Assert.True(RunUntil(() => State == PlayerState.Die, 1f));
            Assert.True(RunUntil(() => State == PlayerState.Stop, 1.5f));
            // The second burn drops the player to y -5 or below, and the run ends.
            Assert.True(Y <= -5f);
            Assert.True(Shown("GameOverPanel"));
            Frames(1.5f);
            Assert.Equal(-1.5f, roadLine.SafeDistance); // the first burn's stay ends no later burn
        }

        [Fact]
        public void AFireStoneBurnsTheObstaclesAheadForThePrototypesTimeAtTheCharactersLevel()
        {
            // Two upgrades put character 0 at level 2, which matches the level argument passed to
            // GetItemEffectiveTime.
            CharacterProgress.Instance.UpgradeCharacter(0);
            CharacterProgress.Instance.UpgradeCharacter(0);
            Launch(GameMode.Story, 2);
            var fire = Find<FireStoneController>("Fire");

            Assert.True(RunUntil(() => fire.Active));
            Assert.True(Shown("SurroundingFire"));
            // Measures how long the fire stays active, in Step slices.
            float time = RunWhile(() => fire.Active);

            Assert.Equal(PlayerPrototype.GetPlayerPrototypeById(0).GetItemEffectiveTime(PowerupKind.Fire, 2), time, 0.1f);
            Assert.False(Shown("SurroundingFire"));
            Assert.True(Player.transform.position.x > 40f); // past the rocks at 20, 24 and 38 and the fire at 28
            Assert.True(Info.Alive);
        }

        [Fact]
        public void StonesGiveShieldAndImmortalityAndAFullSkillBarFiresTheCharactersAbility()
        {
            Launch(GameMode.Story, 0);
            var skill = Find<SkillFillingProgress>();
            var ability = Find<Button>("Ability");
            var manager = Find<PowerupControllersManager>();
            var water = Find<PowerupController>(PowerupKind.AbilityWater.ToString());

            Assert.True(RunUntil(() => Player.transform.position.x > 16f));
            // Past x 16 the coin run is behind the player and the bar stands at 0.12, too little
            // for the ability.
            Assert.Equal(0.12f, skill.Filling, 0.001f);
            Assert.False(ability.interactable);
            // A hundred coin hits are more than enough to fill the bar.
            for (int i = 0; i < 100; i++)
                skill.OnHitCoin(new GaldetroEventParameter());
            // One frame lets the button pick up the full bar.
            Frames(Step);
            Assert.True(ability.interactable);

            Click("Ability");
            Frames(0.2f);
            Assert.True(water.Active);
            // Firing the ability empties the bar and disables the button again.
            Assert.Equal(0f, skill.Filling);
            Assert.False(ability.interactable);
            Assert.True(Shown("MagicBow"));
            Assert.Contains(StandIn.Objects, o => o.activeInHierarchy && o.name.StartsWith("WaterBullet"));
            // RunWhile starts 0.2 s after the tap, so that time is added back.
            float time = 0.2f + RunWhile(() => water.Active); // since the tap
            Assert.Equal(GameSetting.CurrentSetting.PlayerPrototype.GetAbilityEffectiveTime(0), time, 0.1f);
            Assert.True(Info.Alive);
            Assert.Equal(0f, skill.Filling);

            // Sand gives a one-time charge and the shield, and Thunder gives immortality; both
            // last 1 s, so after 1.1 s the charge, immortality and shield are all gone.
            manager.ActivePowerup(PowerupKind.Sand, 1f);
            manager.ActivePowerup(PowerupKind.Thunder, 1f);
            Assert.Equal(1, Info.OneTimeImmortalityCount);
            Assert.True(Info.Immortal);
            Assert.True(Shown("DefenseCircle"));
            Frames(1.1f);
            Assert.Equal(0, Info.OneTimeImmortalityCount);
            Assert.False(Info.Immortal);
            Assert.False(Shown("DefenseCircle"));
            manager.ActivePowerup(PowerupKind.Wind, 0.5f);
            // Wind makes the player both immortal and magnetic at once.
            Assert.True(Info.Immortal && Info.Magnetic);
        }

        [Fact]
        public void ThePetTakesThePlayerToTheBonusWhereAHeldTouchLiftsTheCoinDashThenBringsHimBack()
        {
            Launch(GameMode.Story, 1);
            var coins = Find<CoinProgress>();
            var dash = Find<Transform>("CoinsDash");
            // topDash tracks the highest y the coin dash reaches.
            float dashY = dash.position.y, topDash = dashY;
            var pet = new List<string>();
            var player = new List<PlayerState>();
            int coinsAtBonus = -1;

            // Capped at 1200 frames; the loop ends once five pet states have been seen and none is
            // still active.
            for (int frame = 0; frame < 1200 && !(pet.Count == 5 && PetStates.Length == 0); frame++)
            {
                string state = PetStates.FirstOrDefault();
                // Records a state only when it differs from the last one, so the lists hold the
                // order of changes.
                if (state != null && (pet.Count == 0 || pet[pet.Count - 1] != state))
                    pet.Add(state);
                if (player.Count == 0 || player[player.Count - 1] != State)
                    player.Add(State);
                if (state == "InBonusScene" && coinsAtBonus < 0)
                {
                    coinsAtBonus = coins.Coins;
                    // The touch is held from the moment the bonus starts until after the loop.
                    StandIn.Touch(new Vector2(640, 700));
                }
                topDash = Math.Max(topDash, dash.position.y);
                StandIn.Frame(Step);
            }
            StandIn.Touch(null);

            Assert.Equal(new[] { "Summon", "MoveToBonusScene", "InBonusScene", "MoveBackToGame", "Exit" }, pet);
            Assert.Equal(new[] { PlayerState.Run, PlayerState.Jump, PlayerState.Mount, PlayerState.DoubleJump, PlayerState.Fall, PlayerState.Run }, player);
            // The held touch lifts the dash exactly 3 units above its start.
            Assert.Equal(dashY + 3f, topDash, 0.01f);
            // The bonus must yield more than 5 coins.
            Assert.True(coins.Coins > coinsAtBonus + 5);
            Assert.False(Shown("PetModel"));
            Assert.True(Info.Alive);
        }

        [Fact]
        public void APlayerDeathWhileThePetIsSummonedEndsTheSummonAndSendsThePetAway()
        {
            Launch(GameMode.Story, 0);
            Frames(0.1f);
            // The pet is summoned directly, without a pet pickup.
            Find<PetStateMachine>().StartSummoning();
            Frames(0.5f);
            Assert.Equal(new[] { "Summon" }, PetStates);

            Assert.True(RunUntil(() => !Info.Alive));
            // One frame after the death the pet has switched to Exit.
            Frames(Step);
            Assert.Equal(new[] { "Exit" }, PetStates);
        }

        [Fact]
        public void AnObstacleHitByGreenPowerExplodesWithAParticleFromItsKindsPoolThatReturnsWhenItStops()
        {
            Launch(GameMode.Story, 0);
            // Explosion particles are clones named after their kind, such as
            // "WaterExplosion(Clone)".
            GameObject[] Particles(string kind) => StandIn.Objects.Where(o => o.activeInHierarchy && o.name == kind + "Explosion(Clone)").ToArray();
            var rock = StandIn.Objects.First(o => o.name == "Rock");
            Vector3 at = rock.transform.position;

            Find<PowerupControllersManager>().ActivePowerup(PowerupKind.Water, 3f);
            // Water power destroys the first rock within 3 s.
            Assert.True(RunUntil(() => rock == null, 3f));
            var particle = Assert.Single(Particles("Water"));
            // The particle is placed exactly where the rock stood.
            Assert.Equal(at, particle.transform.position);
            Assert.Empty(Particles("Common"));
            Assert.Empty(Particles("Fire"));

            // About 1 s later the particle has stopped and is no longer active.
            Frames(1.1f);
            Assert.Empty(Particles("Water"));
            // The pool hands back the very same instance, proving it was returned when it stopped.
            Assert.Same(particle.GetComponent<RecyclableParticlesSystem>(), Find<Pooling.SimplePool>("WaterExplosionPool").TakeOne<RecyclableParticlesSystem>());
        }
    }
}
