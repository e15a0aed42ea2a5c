/*
 * Drives whole game flows end to end: the tutorial, a story run started from the menu, the endless
 * road, HUD counters, game over and saving, pause and restart, and road spawning and culling. Each
 * test acts through Click on named buttons and steps time with StandIn.Frame in Step slices. It
 * then checks the active scene, GameState, Time.timeScale, PlayerPrefs keys and the text of named
 * UI elements. The helpers all read the shared Player and StandIn.Objects, and RunJumping keeps a
 * run alive long enough to reach the later checks.
 */
using System;
using System.Linq;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.Player.StateMachine;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.Host;
using GALDETRO.PlayerProgress;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Tutorial, story run, endless road, HUD, game over and saving, pause and restart, road and world.</summary>
    public class GameFlowTests : World
    {
        /// <summary>
        /// Read again on every use, so a value taken before some frames can be compared with one
        /// taken after them.
        /// </summary>
        private static float PlayerX => Player.transform.position.x;

        /// <summary>The leading number of a text ("222 m" → 222).</summary>
        private static int NumberOf(string name) => int.Parse(new string(TextOf(name).TakeWhile(char.IsDigit).ToArray()));

        /// <summary>
        /// Matches on both name and an x within 0.5 units, because many objects share a name such
        /// as "Rock"; gives null when nothing matches.
        /// </summary>
        private static GameObject Element(string name, float x) => StandIn.Objects
            .FirstOrDefault(o => o.name == name && Math.Abs(o.transform.position.x - x) < 0.5f);

        /// <summary>
        /// Keeps only active objects and drops those whose GetComponent gave null; the result is a
        /// snapshot, so later calls can be compared with it by reference.
        /// </summary>
        private static RoadSegment[] RoadSegments() => StandIn.Objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<RoadSegment>()).Where(s => s != null).ToArray();

        /// <summary>Runs on, tapping UP 1.5–3 units before each low obstacle (rock or fire) on the road ahead.</summary>
        private static void RunJumping(float seconds)
        {
            // Runs about seconds / Step iterations, whether or not a tap happens.
            for (float t = 0; t < seconds; t += Step)
            {
                float x = PlayerX;
                // The 1.5–3 unit window ignores obstacles already under or behind the player and
                // any that are still too far to jump yet.
                bool obstacleAhead = StandIn.Objects.Any(o => o.activeInHierarchy && (o.name.StartsWith("Rock") || o.name.StartsWith("Fire"))
                    && o.transform.position.x - x > 1.5f && o.transform.position.x - x < 3f);
                // Tapping only from Run keeps a jump already in the air from being turned into a
                // double jump; an iteration that taps does not step a frame itself.
                if (obstacleAhead && Player.CurrentState == PlayerState.Run)
                    Click("TapUp");
                else
                    StandIn.Frame(Step);
            }
        }

        [Fact]
        public void TutorialFreezesTimeAtEachAskedTapUntilItIsGivenAndItsEndMarksItPassed()
        {
            Launch(GameMode.Tutorial);
            int asks = 0;
            // Stops at 30 s of stepping or as soon as the passed flag is saved, whichever comes
            // first.
            for (float t = 0; t < 30f && PlayerPrefs.GetInt("TutotorialProgress_Passed") == 0; t += Step)
            {
                StandIn.Frame(Step);
                // A running time scale means no tap is being asked for yet, so only the frozen
                // frames are checked.
                if (Time.timeScale > 0)
                    continue;
                string ask = TextOf("TutorialText");
                float x = PlayerX;
                // The player must not move over half a second, which proves time is frozen rather
                // than slowed.
                Frames(0.5f);
                Assert.Equal(x, PlayerX);
                // Any ask mentioning neither UP nor DOWN is taken to be the ability ask.
                string button = ask.Contains("UP") ? "TapUp" : ask.Contains("DOWN") ? "TapDown" : "Ability";
                Assert.True(Find<Button>(button).interactable);
                Click(button);
                // Giving the asked tap must restore normal speed at once.
                Assert.Equal(1f, Time.timeScale);
                asks++;
            }
            // Exactly six frozen asks happen before the tutorial counts as passed.
            Assert.Equal(6, asks);
            // The ability ask must actually have fired the water ability.
            Assert.True(Find<PowerupController>("AbilityWater").Active);
            Assert.Equal(1, PlayerPrefs.GetInt("TutotorialProgress_Passed"));
            Assert.Equal("TutorialResult", Find<Image>("Result").sprite.name);
            // The order of the names matters too: Restart first, then Menu.
            Assert.Equal(new[] { "Restart", "Menu" }, Program.Active<Button>().Select(b => b.name)); // the panel covers the play controls
        }

        [Fact]
        public void StoryRunFromTheMenuJumpsTheRocksReachesTheFinishAndOpensTheNextMap()
        {
            Load(Scenes.MainMenu);
            Click("Map0");
            Click("Play");
            // Waits up to 10 s for the gameplay scene to bring up its GameController.
            Assert.True(RunUntil(() => Find<GameController>() != null, 10f));

            // Twenty seconds of jumping is enough to carry story 0 past its rocks to the finish.
            RunJumping(20f);

            Assert.Equal("Victory", Find<Image>("Result").sprite.name);
            Assert.Equal(1, PlayerPrefs.GetInt("StoryProgress_NumberOfFinishedStoriesKey"));
            // The default of -1 tells a missing key apart from a stored story id of 0.
            Assert.Equal(0, PlayerPrefs.GetInt("StoryProgress_FinishedStoryId0", -1));
            Click("Menu");
            Frames(1f);
            Assert.Equal(Scenes.MainMenu, SceneManager.GetActiveScene().name);
            // Finishing map 0 must unlock Map1 once the menu is rebuilt.
            Assert.True(Find<Button>("Map1").interactable);
        }

        [Fact]
        public void EndlessRoadKeepsComingAfterAllStoriesAreFinished()
        {
            // A fixed seed makes the random endless road the same on every run.
            UnityEngine.Random.InitState(1);
            // Endless mode stays locked until every story is finished.
            for (int i = 0; i < StoryProgress.TotalStories; i++)
                StoryProgress.Instance.FinishStory(i);
            Load(Scenes.MainMenu);
            Click("Endless");
            Assert.True(RunUntil(() => Find<GameController>() != null, 10f));

            RunJumping(2f);
            var early = RoadSegments();
            // Some segment must already end more than 15 units ahead of the player, so the road is
            // built ahead of him.
            Assert.Contains(early, s => s.transform.position.x + s.SegmentLength > PlayerX + 15);
            RunJumping(12f);
            var late = RoadSegments();
            // New segments must appear ahead of the player that were not in the early snapshot.
            Assert.Contains(late, s => s.transform.position.x > PlayerX && !early.Contains(s));
            Assert.Equal(GameState.Playing, GameController.Current.GameState);
            // After about 14 s the player is still playing and past x 80.
            Assert.True(PlayerX > 80);
        }

        [Fact]
        public void HudDistanceScoreAndCoinsRiseAsThePlayerRunsAndHitsCoins()
        {
            Launch(GameMode.Story, 0);
            Frames(1f);
            int distance = NumberOf("HudDistance");
            Assert.True(distance > 0);
            Assert.Equal(0, NumberOf("HudCoins"));
            // With no coins yet the score is the distance, give or take one for rounding.
            Assert.InRange(NumberOf("HudScore"), distance, distance + 1);

            Frames(1.8f);
            // After 2.8 s the coin run at 12–15.6 has given 4 coins.
            Assert.Equal(4, NumberOf("HudCoins"));
            Assert.True(NumberOf("HudDistance") > distance);
            // Score is distance plus coins, with one unit of slack: for example, a distance of 30
            // and 4 coins gives 34 or 35.
            Assert.InRange(NumberOf("HudScore"), NumberOf("HudDistance") + 4, NumberOf("HudDistance") + 5);
        }

        [Fact]
        public void GameOverShowsTheResultsAndSavesTheHighScoreOnlyWhenHigherAndTheCoinsOnlyWhereTheSettingSays()
        {
            // Saved before the run because the saved total must grow by exactly this run's coins.
            int coinsBefore = CoinsProgress.Instance.CurrentCoins;
            Launch(GameMode.Story, 0);
            // Without any taps the player dies on story 0's first rock well within 6 s.
            Frames(6f);
            Assert.Equal(GameState.Over, GameController.Current.GameState);
            int score = NumberOf("Score"), coins = NumberOf("Coins");
            Assert.True(score > 0 && coins > 0 && NumberOf("Distance") > 0);
            // The first score of a fresh profile becomes the high score.
            Assert.Equal(score, PlayerPrefs.GetInt("GameResultProgress_HighScore"));
            Assert.NotNull(Find<Text>("NewHighScore"));
            Assert.Equal(coinsBefore + coins, PlayerPrefs.GetInt("CoinsProgress_CurrentCoins"));

            // The Test mode run reaches the same score, which is not higher, so no new-high-score
            // label appears and neither the high score nor the saved coins change.
            Launch(GameMode.Test);
            Frames(6f);
            Assert.Equal(score, NumberOf("Score"));
            Assert.Null(Find<Text>("NewHighScore"));
            Assert.Equal(score, PlayerPrefs.GetInt("GameResultProgress_HighScore"));
            Assert.Equal(coinsBefore + coins, PlayerPrefs.GetInt("CoinsProgress_CurrentCoins"));
        }

        [Fact]
        public void PauseResumesAfterTheCountDownFocusLossPausesOnlyWhilePlayingRestartReloadsAndMenuLeaves()
        {
            Launch(GameMode.Story, 0);
            Frames(0.5f);
            // Losing focus while playing must pause at once and freeze time.
            StandIn.Focus(false);
            Assert.Equal(GameState.Paused, GameController.Current.GameState);
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(Find<Text>("Paused"));
            float x = PlayerX;

            Click("Resume");
            // One second after Resume the countdown is still running, so time stays frozen and the
            // player has not moved.
            Frames(1f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(x, PlayerX);
            // By 3.1 s after Resume play has started again and the pause label is gone.
            Frames(2.1f);
            Assert.Equal(GameState.Playing, GameController.Current.GameState);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Find<Text>("Paused"));

            Frames(6f);
            Assert.Equal(GameState.Over, GameController.Current.GameState);
            // Losing focus after game over must not pause, and time keeps running.
            StandIn.Focus(false);
            Assert.Equal(GameState.Over, GameController.Current.GameState);
            Assert.Equal(1f, Time.timeScale);

            var ended = GameController.Current;
            Click("Restart");
            // A new GameController that is not the ended one proves the scene was reloaded, not
            // reset in place.
            Assert.True(RunUntil(() => Find<GameController>() != null && Find<GameController>() != ended, 10f));
            Assert.Equal(GameState.Playing, GameController.Current.GameState);
            // The restarted player begins again near the start of the road.
            Assert.True(PlayerX < 1f);

            Click("Pause");
            Assert.Equal(0f, Time.timeScale);
            // Leaving for the menu from a paused game must restore a time scale of 1.
            Click("Menu");
            Frames(1f);
            Assert.Equal(Scenes.MainMenu, SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void RoadSegmentsSpawnAheadItemsActivateNearThePlayerAndAreCulledBehindAndTheCameraFollows()
        {
            Launch(GameMode.Story, 0);
            // A fresh run starts with a single segment placed at x 10.
            var first = Assert.Single(RoadSegments());
            Assert.Equal(10f, first.transform.position.x, 2);

            RunJumping(6f);
            Assert.Contains(RoadSegments(), s => s.transform.position.x > PlayerX);
            // The rock at 64.7 already exists but stays inactive while it is far ahead.
            var rock = Element("Rock", 64.7f);
            Assert.False(rock.activeInHierarchy);
            RunJumping(3f);
            // It turns active as the player comes near.
            Assert.True(rock.activeInHierarchy);
            RunJumping(3.5f);
            // A destroyed Unity object compares equal to null, so both the rock and the first
            // segment have been culled behind the player.
            Assert.True(rock == null);
            Assert.True(first == null);
            float cameraX = Find<Camera>().transform.position.x;
            // The camera follows about 5 units ahead of the player.
            Assert.InRange(cameraX - PlayerX, 4.5f, 5.5f);
            Assert.Contains(StandIn.Objects, o => o.activeInHierarchy && o.name.StartsWith("StoryBackground0FarBlock")
                && Mathf.Abs(o.transform.position.x - cameraX) < 10.24f);
        }
    }
}
