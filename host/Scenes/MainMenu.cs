// "Scenes/MainMenu": coins, background, map buttons with their selection, Play, endless, character
// cards, purchases, leaderboard, replay-intro, sound toggles, popup, music and analytics.
using GALDETRO.GamePlay.GameLogicHelper;
using GALDETRO.MainMenu;
using GALDETRO.Platform.Analytics;
using GALDETRO.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GALDETRO.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the menu in dependency order: the popup, launcher and selection come first
        /// because later buttons and listeners take them as arguments. The canvas refresher is
        /// shared by the character cards and purchases, and each action there is followed by a
        /// Refresh call.
        /// </summary>
        private static void BuildMainMenu(Scene scene)
        {
            // Unlike the intro, no startTracking argument is passed here; the component is handed
            // to every UiButton below.
            var analytics = Analytics("MainMenu");
            Music("MainMenuMusic");
            var sceneLoader = SceneLoader(Build.Obj("SceneLoader"));
            var launcher = Launcher();
            var popup = Popup();

            // The initial map is selected on enable, before the map buttons set their content.
            var selectionObject = Build.Obj("MapSelection");
            var selection = Build.Add<MapSelectionController>(selectionObject);
            Build.Listen(Build.Add<ActivationInvoker>(selectionObject), "EnableEvent", selection.SetInitialSelectedMap);

            var canvas = Build.Obj("Canvas").transform;
            // This refresher sits on the canvas and is called after card actions and successful
            // purchases. The map buttons get a separate one on their "Maps" parent.
            var refresher = Build.Add<ContentRefresher>(canvas.gameObject);
            var background = Build.Obj("Background", canvas);
            // Three background sprites are supplied; BackgroundImageSetter chooses which one goes
            // into the Image.
            Build.Add<BackgroundImageSetter>(background, "backgroundImage", Build.Add<Image>(background),
                "backgroundList", new[] { Build.Sprite("Background0"), Build.Sprite("Background1"), Build.Sprite("Background2") });
            Build.Add<MainMenuCoinContentSetter>(Build.Text("Coins", canvas).gameObject);
            // MapButtons needs the selection and launcher built above, since each map button
            // stores both.
            MapButtons(canvas, selection, launcher, analytics);

            // The play button shares the selection with the map buttons. When no map is selected,
            // it is given this white message to show.
            var play = Build.Add<PlayStoryButtonController>(Build.Obj("PlayButton", canvas), "mapSelectionController", selection,
                "gamePlayLauncher", launcher, "noMapSelectedMessage", "Select a map first", "noMapSelectedMessageColor", Color.white);
            // The clickable button is a child of the PlayButton object, and its click goes to
            // play.OnClick.
            UiButton("Play", play.transform, analytics, play.OnClick);

            EndlessButtons(canvas, launcher, analytics);
            CharacterCards(canvas, refresher, analytics);
            Purchases(canvas, popup, refresher, analytics);

            var leaderboard = Build.Obj("LeaderboardButton", canvas);
            var handler = Build.Add<LeaderboardButtonHandler>(leaderboard);
            // The popup built above turns a leaderboard failure into a red message.
            Build.Listen(handler, "failureEvent", () => popup.ShowMessageRed("The leaderboard is not available"));
            // The content setter gets the Button that UiButton returns, so it must be created
            // after the button.
            Build.Add<LeaderboardButtonContentSetter>(leaderboard, "leaderboardButton", UiButton("Leaderboard", leaderboard.transform, analytics, handler.OnClick));

            var showIntro = Build.Add<ShowIntroButtonController>(Build.Obj("ShowIntroButton", canvas), "sceneLoader", sceneLoader);
            UiButton("ShowIntro", showIntro.transform, analytics, showIntro.OnClick);

            var sound = Build.Add<SoundCheckBoxController>(Build.Obj("SoundSettings", canvas));
            // Both toggles start on. Each lambda drops the new value and calls a handler that
            // takes no argument.
            Build.Set(sound, "toggleBackgroundMusic", Build.Toggle("Music", sound.transform, true, on => sound.OnToggleBackgroundMusicChanged()));
            Build.Set(sound, "toggleEffectSound", Build.Toggle("Effects", sound.transform, true, on => sound.OnToggleEffectSoundChanged()));
        }

        private static SmallPopupController Popup()
        {
            var go = Build.Obj("Popup");
            // The animator and the text are attached to the popup's own object and its child.
            return Build.Add<SmallPopupController>(go, "animator", Build.Add<Animator>(go), "text", Build.Text("PopupText", go.transform));
        }

        /// <summary>Map0..Map4 under a ContentRefresher, each with its selection mark and road connection.</summary>
        private static void MapButtons(Transform canvas, MapSelectionController selection, GamePlayLauncher launcher, GoogleAnalyticsComponent analytics)
        {
            var maps = Build.Obj("Maps", canvas);
            // Every map button refreshes through this Maps-level refresher via the selection, not
            // through the canvas one.
            Build.Set(selection, "contentRefresher", Build.Add<ContentRefresher>(maps));
            // Ids 0 to 4 give five map buttons, named MapButton0 to MapButton4.
            for (int id = 0; id < 5; id++)
            {
                var go = Build.Obj("MapButton" + id, maps.transform);
                var map = Build.Add<MapSelectionButtonController>(go);
                Build.Set(map, "mapSelectionController", selection);
                Build.Set(map, "mapId", id);
                Build.Set(map, "button", UiButton("Map" + id, go.transform, analytics, map.OnClick));
                // The mark is a text child reading "selected" on each button; the controller
                // decides whether it is shown.
                Build.Set(map, "selectionMark", Build.Text("Map" + id + "Mark", go.transform, "selected").gameObject);
                Build.Set(map, "imageConnection", Build.Add<Image>(Build.Obj("Map" + id + "Road", go.transform)));
                // Every button gets both road sprites; the controller picks one for
                // imageConnection.
                Build.Set(map, "spriteActiveConnection", Build.Sprite("RoadActive"));
                Build.Set(map, "spriteInactiveConnection", Build.Sprite("RoadInactive"));
                Build.Set(map, "gamePlayLauncher", launcher);
            }
        }

        /// <summary>The endless button (launch held until LaunchGamePlayEvent releases it) and its locked twin.</summary>
        private static void EndlessButtons(Transform canvas, GamePlayLauncher launcher, GoogleAnalyticsComponent analytics)
        {
            var go = Build.Obj("EndlessButtons", canvas);
            var endless = Build.Add<EndlessButtonController>(Build.Obj("EndlessButton", go.transform), "gamePlayLauncher", launcher);
            // The listeners are added in this order, so the loading screen is shown before the
            // launching process is activated. Both belong to the launcher's SceneLoader.
            Build.Listen(endless, "LaunchGamePlayEvent", launcher.SceneLoader.ShowLoadingScreen, launcher.SceneLoader.ActivateLaunchingProcess);
            var locked = Build.Add<LockedEndlessButtonController>(Build.Obj("LockedEndlessButton", go.transform),
                "displayText", "Finish all 5 stories to unlock the endless mode", "color", Color.red);
            // The setter gets the endless Button itself, but only the GameObject of the locked
            // twin.
            Build.Add<EndlessModeButtonsSetter>(go, "endlessButton", UiButton("Endless", endless.transform, analytics, endless.OnClick),
                "lockedEndlessButton", UiButton("LockedEndless", locked.transform, analytics, locked.OnClick).gameObject);
        }

        /// <summary>One card per character (Player0..2): upgrade, select or unlock, with the costs.</summary>
        private static void CharacterCards(Transform canvas, ContentRefresher refresher, GoogleAnalyticsComponent analytics)
        {
            // Ids 0 to 2 give one card each. The id reaches the provider only through characterId.
            for (int id = 0; id < 3; id++)
            {
                var card = Build.Obj("Character" + id, canvas);
                var provider = Build.Add<CharacterContentProvider>(card, "characterId", id);
                // Each action button calls the provider first and refresher.Refresh second, so the
                // refresh sees the changed state.
                var upgrade = UiButton("Upgrade" + id, card.transform, analytics, provider.UpgradeCurrentCharacter, refresher.Refresh);
                var unlock = UiButton("Unlock" + id, card.transform, analytics, provider.UnlockCurrentCharacter, refresher.Refresh);
                var select = UiButton("Select" + id, card.transform, analytics, provider.SelectCurrentCharacter, refresher.Refresh);
                // The two cost texts are children of the upgrade and unlock buttons, so each moves
                // and hides with its button.
                Build.Add<SelectCharacterUpgradeButton>(card, "characterContentProvider", provider,
                    "upgradeButton", upgrade.gameObject, "selectButton", select.gameObject,
                    "unlockButton", unlock.gameObject, "textUpgradeCost", Build.Text("UpgradeCost" + id, upgrade.transform),
                    "textUnlockCost", Build.Text("UnlockCost" + id, unlock.transform));
            }
        }

        /// <summary>BuyCoins0..2 (the coin packages) and RemoveAds; results go to the popup.</summary>
        private static void Purchases(Transform canvas, SmallPopupController popup, ContentRefresher refresher, GoogleAnalyticsComponent analytics)
        {
            for (int id = 0; id < 3; id++)
            {
                var buy = Build.Add<CoinsPackagePurchasing>(Build.Obj("CoinsPackage" + id, canvas), "coinsPackageId", id);
                // A success shows a green message and then refreshes the canvas. A failure below
                // only shows a red message, with no refresh.
                Build.Listen(buy, "purchaseSuccessEvent", () => popup.ShowMessageGreen("Coins added"), refresher.Refresh);
                Build.Listen(buy, "purchaseFailEvent", () => popup.ShowMessageRed("Purchase failed"));
                UiButton("BuyCoins" + id, buy.transform, analytics, buy.StartPurchasing);
            }
            // No click handler is passed here. The purchasing component is added to the button's
            // own object, so the button has to exist before its listener can be attached.
            var removeAds = UiButton("RemoveAds", canvas, analytics);
            var purchasing = Build.Add<RemoveAdsPurchasing>(removeAds.gameObject);
            removeAds.onClick.AddPersistentListener(purchasing.StartPurchasing);
            Build.Listen(purchasing, "purchaseSuccessEvent", () => popup.ShowMessageGreen("Ads removed"), refresher.Refresh);
            Build.Listen(purchasing, "purchaseFailEvent", () => popup.ShowMessageRed("Purchase failed"));
            // The content setter sits on the same object as the button and the purchasing
            // component.
            Build.Add<RemoveAdButtonContentSetter>(removeAds.gameObject);
        }
    }
}
