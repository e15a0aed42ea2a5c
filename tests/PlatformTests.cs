/*
 * Checks purchases, the leaderboard and analytics through their components. Purchasing builds a
 * component on a fresh object with the given fields and routes its success and fail events into
 * result, then activates everything. An unanswered purchase must fail within 0.2 s. A purchase
 * answered by AndroidInAppPurchaseManager.ActionProductPurchased with a positive BillingResult
 * succeeds. Capture collects log output for the leaderboard and analytics checks.
 */
using System;
using System.IO;
using GALDETRO.GamePlay;
using GALDETRO.Host;
using GALDETRO.MainMenu;
using GALDETRO.Platform.Ads;
using GALDETRO.Platform.Analytics;
using GALDETRO.Platform.Payment;
using GALDETRO.PlayerProgress;
using UnityEngine;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Purchases, leaderboard, analytics, through the billing, sign-in and analytics stand-ins.</summary>
    public class PlatformTests : World
    {
        /// <summary>
        /// Null until an event writes "paid", "failed", "submitted" or "shown"; xUnit makes a new
        /// instance for each test, so every test starts with null.
        /// </summary>
        private string result;

        /// <summary>
        /// fields are name/value pairs such as "coinsPackageId", 1; listeners are attached before
        /// ActivateAll so no event is missed.
        /// </summary>
        private T Purchasing<T>(params object[] fields) where T : MonoBehaviour
        {
            var go = Build.Obj("Purchase");
            var purchasing = Build.Add<T>(go, fields);
            Build.Listen(purchasing, "purchaseSuccessEvent", () => result = "paid");
            Build.Listen(purchasing, "purchaseFailEvent", () => result = "failed");
            Build.ActivateAll();
            return purchasing;
        }

        [Fact]
        public void CoinsPackageUnpaidFailsAndPaidAddsTheCoins()
        {
            var purchasing = Purchasing<CoinsPackagePurchasing>("coinsPackageId", 1);
            purchasing.StartPurchasing();
            Frames(0.2f);
            Assert.Equal("failed", result);
            // A failed purchase leaves the starting 500 coins untouched.
            Assert.Equal(500, CoinsProgress.Instance.CurrentCoins);

            purchasing.StartPurchasing();
            AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true));
            Assert.Equal("paid", result);
            // A paid purchase adds the IntValue of package 1 to the 500.
            Assert.Equal(500 + GamePurchaseItems.Current.CoinsPackages[1].IntValue, CoinsProgress.Instance.CurrentCoins);
        }

        [Fact]
        public void RemoveAdsUnpaidKeepsAdsAndPaidDisablesThem()
        {
            var purchasing = Purchasing<RemoveAdsPurchasing>();
            purchasing.StartPurchasing();
            Frames(0.2f);
            Assert.Equal("failed", result);
            Assert.True(AdSetting.Instance.AdsEnable);

            purchasing.StartPurchasing();
            AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true));
            Assert.Equal("paid", result);
            Assert.False(AdSetting.Instance.AdsEnable);
            Assert.Equal("remove_ads", GamePurchaseItems.Current.RemoveAd.ItemId);
        }

        [Fact]
        public void HighScoreIsSubmittedOnlyAfterAllStoriesAndTheBoardShows()
        {
            var submit = Build.Add<SubmitHighScore>(Build.Obj("Submit"));
            Build.Listen(submit, "successEvent", () => result = "submitted");
            var board = Build.Add<LeaderboardButtonHandler>(Build.Obj("Leaderboard"));
            Build.Listen(board, "successEvent", () => result = "shown");
            Build.ActivateAll();
            // A stored high score of 420 is what should be submitted and then shown.
            GameResultProgress.Instance.SetNewHighScore(420);

            submit.OnSubmitHighScore();
            // Nothing is submitted while any story is unfinished.
            Assert.Null(result);

            for (int i = 0; i < StoryProgress.TotalStories; i++)
                StoryProgress.Instance.FinishStory(i);
            submit.OnSubmitHighScore();
            Assert.Equal("submitted", result);

            var log = Capture(board.OnClick);
            Assert.Equal("shown", result);
            // Showing the board logs the stored score.
            Assert.Contains(": 420", log);
        }

        [Fact]
        public void ScreenViewIsSentOnAwakeAndClicksAsEvents()
        {
            var log = Capture(() =>
            {
                // screenName is set before activation, so the screen view sent on activation
                // carries "MainMenu".
                var analytics = Build.Add<GoogleAnalyticsComponent>(Build.Obj("Analytics"), "screenName", "MainMenu");
                Build.ActivateAll();
                analytics.SendButtonEvent("Play");
            });
            Assert.Contains("view MainMenu", log);
            Assert.Contains("MainMenu / click / Play", log);
        }
    }
}
