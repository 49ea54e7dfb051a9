/*
 * Drives the whole game through Host, which launches it, advances simulated time with Wait, taps
 * handlers by name, swipes and toggles focus. Host.Screen() renders the current screen as text,
 * with each label indented two spaces on its own line. Each test reads three things: that screen
 * text, the Printed log of service lines, and the reactive values on Data. Most tests begin with
 * LaunchToMenu or StartRun and then chain taps and waits, so the order of steps matters: counters
 * and screens carry over from earlier steps in the same test. ProgressIsSavedBetweenLaunches calls
 * Host.Launch again to check what survives a restart.
 */
using System;
using System.Linq;
using Assets.Project.Scripts.Commands.Services;
using Assets.Project.Scripts.Example;
using Assets.Project.Scripts.Instruments;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views;
using Assets.Project.Scripts.Views.Common;
using Assets.Project.Scripts.Views.GameViews;
using GooglePlayGames.Native;
using UnityEngine;
using Xunit;

namespace Assets.Project.Scripts.Tests
{
    /// <summary>
    /// One test for each feature the game offers, as a player reaches it.
    /// </summary>
    public class FeatureTests : GameTest
    {
        [Fact]
        public void LaunchShowsSplashThenMenuAndStartsServices()
        {
            Host.Launch();
            Assert.Contains("SplashState screen", Host.Screen());
            // Two seconds of simulated time are enough for the splash to give way to the menu. The
            // menu text is matched whole, so the header and both labels must appear in this order.
            Host.Wait(2f);
            Assert.Contains("== MainMenuState screen ==\n  StartLabel: Start\n  GarageLabel: Garage", Host.Screen());
            // Each service must log its start line during launch, including the banner being shown
            // at the bottom; Contains here is a substring match on the log.
            foreach (var service in new[] { "[Analytics] start", "[Flurry] session started", "[Heyzap] start", "[Heyzap] banner shown at bottom", "[PlayGames] signed in", "[Billing] connected" })
            {
                Assert.Contains(service, Printed);
            }
        }

        [Fact]
        public void RunFliesRightScoresAndScrollsTheBackground()
        {
            StartRun();
            Assert.Contains("GameState screen", Host.Screen());
            Assert.Contains("[Audio] GameStart", Printed);
            Host.Wait(3f);
            var ship = Host.Live<ShipSimpleView>().Single().transform.position;
            // After three seconds the score must lie between 10 and 20 inclusive, and the same
            // number must appear in the score label.
            Assert.InRange(Data.CurrentScore.Value, 10, 20);
            Assert.Contains("Score: " + Data.CurrentScore.Value, Host.Screen());
            // The camera's x equals the ship's x exactly, so the camera follows the ship along x.
            Assert.Equal(ship.x, Host.Live<CameraView>().Single().transform.position.x);
            // At least one spawned background tile must lie ahead of the ship, to the right of its
            // x.
            Assert.Contains(Host.Live<Transform>(), t => t.name == "BackgroundTile(Clone)" && t.position.x > ship.x);
            WaitUntil(() => Data.CurrentGamePhase.Value.PhaseType == GamePhaseType.Bonus, 10f);
            // About a second after the bonus phase starts, the backdrop colour must equal entry 3
            // of the green level colours, so its colour change is over by then.
            Host.Wait(1.1f);
            var green = Get<IGameModel>().ScriptableData.LevelColors[(int)LevelColors.Green].colors[3];
            Assert.Equal(green, Find("Backdrop").GetComponent<SpriteRenderer>().color);
        }

        [Fact]
        public void TapOnGameZoneTurnsTheShip()
        {
            StartRun();
            Host.Wait(1f);
            Host.Tap("OnGameShipTurnTap");
            // The first tap sets the turn phase to -1 and the second sets it to 1, so successive
            // taps swap its sign; between them the ship's z must pass 0.5.
            Assert.Equal(-1, Data.ShipTurnedPhase.Value);
            Host.Wait(0.5f);
            Assert.True(Data.ShipPosition.Value.z > 0.5f);
            Host.Tap("OnGameShipTurnTap");
            Assert.Equal(1, Data.ShipTurnedPhase.Value);
        }

        [Fact]
        public void CoinsSpawnInTheBonusPhaseAndAreCollected()
        {
            StartRun();
            WaitUntil(() => Data.CurrentGamePhase.Value.PhaseType == GamePhaseType.Bonus, 10f);
            Host.Wait(1f);
            Assert.NotEmpty(Host.Live<Coin>());
            WaitUntil(() => Data.CurrentCoinCount.Value > 0, 10f);
            // The wallet total and this run's gathered count must match, so each pickup counts
            // toward both.
            Assert.Equal(Data.CurrentCoinCount.Value, Data.CoinsGatheredInThisGame.Value);
            Assert.Contains("[Audio] CoinTake", Printed);
        }

        [Fact]
        public void BossPhaseSpawnsTheBossAndItsDeathAdvances()
        {
            StartRun();
            // A rocket blast must be logged while the run is still in its first, level phase, and
            // coins must already exist then.
            WaitUntil(() => Printed.Contains("RocketBlast"), 5f);
            Assert.Equal(GamePhaseType.Level, Data.CurrentGamePhase.Value.PhaseType);
            Assert.NotEmpty(Host.Live<Coin>());
            WaitUntil(() => Data.CurrentGamePhase.Value.PhaseType == GamePhaseType.Boss, 15f);
            Host.Wait(3f);
            Assert.Single(Host.Live<BossView>());
            // The boss HP label shows a fraction with two decimals below one.
            Assert.Matches(@"BossHP: 0\.\d\d", Host.Screen());
            WaitUntil(() => Data.BossKilledInThisGame.Value == 1, 15f);
            // Killing the boss moves the phase position to 3. A tenth of a second later the boss
            // view must be gone, at least five coins must have dropped, and the HP label must be
            // off the screen.
            Assert.Equal(3, Data.CurrentGamePhase.Value.Position);
            Assert.Contains("[Audio] BossDefeated", Printed);
            Host.Wait(0.1f);
            Assert.Empty(Host.Live<BossView>());
            Assert.True(Host.Live<Coin>().Count() >= 5);
            Assert.DoesNotContain("BossHP", Host.Screen());
        }

        [Fact]
        public void GameOverShowsScoresAndCountsDefeatsForAds()
        {
            StartRun();
            Host.Wait(2f);
            Lose();
            var score = Data.CurrentScore.Value;
            // On the first defeat the last and best scores are equal, no coins were taken, and the
            // score is reported to the best-score leaderboard.
            Assert.Contains("== GameOver screen ==\n  LastScore: " + score + "\n  BestScore: " + score + "\n  Coins: 0", Host.Screen());
            Assert.Contains("[PlayGames] score reported score=" + score + " board=android.leaderboard.best", Printed);
            Assert.DoesNotContain("RewardedVideoButton", Host.Screen());
            Host.Tap("OnRestartTap");
            Lose();
            // The second run ends at once, so the best score stays the one from the first run.
            Assert.Equal(score, Data.CurrentBestScore.Value);
            Host.Wait(0.1f);
            // Counted defeats: the first offers nothing, the second offers a rewarded video, and
            // only the third shows an interstitial.
            Assert.Contains("VideoLabel: Watch a video for coins", Host.Screen());
            Assert.DoesNotContain("interstitial", Printed);
            Host.Tap("OnRestartTap");
            Lose();
            Assert.Contains("[Heyzap] interstitial shown tag=default", Printed);
        }

        [Fact]
        public void PauseAndFocusLossHoldTheRun()
        {
            var sessions = 0;
            StartRun();
            // Counts new sessions from the point the run has started.
            Get<NewSessionSignal>().AddListener(() => sessions++);
            Host.Wait(1f);
            Host.Tap("PauseButtonTap");
            var score = Data.CurrentScore.Value;
            Host.Wait(1f);
            Assert.Contains("Pause screen", Host.Screen());
            // While paused the score must not move for a full second; after resuming it must grow
            // again.
            Assert.Equal(score, Data.CurrentScore.Value);
            Host.Tap("OnResumeTap");
            Host.Wait(1f);
            Assert.True(Data.CurrentScore.Value > score);

            // A zero-minute threshold makes any focus loss count as a new session. The short sleep
            // lets some real time pass between losing and regaining focus.
            Get<IGameModel>().ScriptableData.Other.MinutesBeforeNewSession = 0f;
            Host.Focus(false);
            System.Threading.Thread.Sleep(10);
            Host.Focus(true);
            // Regaining focus pauses the run, fetches product details again, and starts exactly
            // one session.
            Assert.Equal(GameState.Pause, Data.CurrentGameState.Value);
            Assert.Contains("Pause screen", Host.Screen());
            Assert.Contains("[Billing] product details retrieved", Printed);
            Assert.Equal(1, sessions);
        }

        [Fact]
        public void RestartAndHomeLeaveTheRun()
        {
            StartRun();
            Host.Wait(1f);
            Lose();
            Host.Tap("OnRestartTap");
            Assert.Contains("GameState screen", Host.Screen());
            Assert.Equal(0, Data.CurrentScore.Value);
            Host.Wait(1f);
            Host.Tap("PauseButtonTap");
            Host.Tap("OnRestartTap");
            // Restarting from the pause screen must set the time scale back to 1 and return to the
            // game state; leaving through Home must do the same and return to the default state.
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(GameState.GameState, Data.CurrentGameState.Value);
            Host.Tap("PauseButtonTap");
            Host.Tap("OnHomeTap");
            Assert.Contains("MainMenuState screen", Host.Screen());
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(GameState.DefaultState, Data.CurrentGameState.Value);
        }

        [Fact]
        public void BackReturnsToThePreviousScreen()
        {
            LaunchToMenu();
            Host.Tap("SettingsTapSigTapped");
            Host.Tap("TutorialTapSigTapped");
            // Menu, then Settings, then Tutorial: each Back returns one screen, first to Settings,
            // then to the menu.
            Host.Tap("OnBackTap");
            Assert.Contains("Settings screen", Host.Screen());
            Host.Tap("OnBackTap");
            Assert.Contains("MainMenuState screen", Host.Screen());
        }

        [Fact]
        public void GarageSellsShipsAndTheSelectedOneIsFlown()
        {
            LaunchToMenu();
            Data.CurrentCoinCount.Value = 30;
            Host.Tap("CharacterTapSigTapped");
            Host.Wait(0.5f);
            Host.Tap("TryBuyPosition");
            // Buying the ship already owned at position 0 costs nothing: coins stay at 30 and
            // ownership stays at 1 of 3.
            Assert.Contains("  Coins: 30\n  ShipName: Swift\n  Owned: 1/3\n", Host.Screen());
            Host.Swipe(2);
            Host.Wait(1f);
            Assert.Contains("  ShipName: Comet\n  Owned: 1/3\n  Cost: 50\n", Host.Screen());
            Host.Tap("TryBuyPosition");
            // The ship at position 2 costs 50, more than the 30 coins held, so the purchase
            // changes nothing.
            Assert.Contains("  Coins: 30\n  ShipName: Comet\n  Owned: 1/3\n  Cost: 50\n", Host.Screen());
            Host.Swipe(-1);
            Host.Wait(1f);
            Host.Tap("TryBuyPosition");
            // Position 1 is bought: 30 − 20 = 10 coins remain and 2 of 3 ships are owned. The Cost
            // line disappears for an owned ship, and the bought ship becomes the selected one (id
            // 1).
            Assert.Contains("  Coins: 10\n  ShipName: Arrow\n  Owned: 2/3\n", Host.Screen());
            Assert.DoesNotContain("Cost:", Host.Screen());
            Assert.Equal(1, Data.ShipSelectedID.Value);
            Host.Tap("OnBackTap");
            Host.Tap("StartGameTapped");
            Host.Wait(0.1f);
            // The next run spawns the selected ship's prefab, Ship1, rather than Ship0.
            Assert.NotNull(Find("Ship1(Clone)"));
            Assert.Null(Find("Ship0(Clone)"));
        }

        [Fact]
        public void SoundToggleMutesAndSwapsThePicture()
        {
            LaunchToMenu();
            Host.Tap("SettingsTapSigTapped");
            Assert.Contains("SoundButton: [SoundOn]", Host.Screen());
            Host.Tap("OnSoundSettingTap");
            Assert.Contains("SoundButton: [SoundOff]", Host.Screen());
            // The toggle both swaps the button picture and sets the listener volume to 0 or 1.
            Assert.Equal(0f, AudioListener.volume);
            Host.Tap("OnSoundSettingTap");
            Assert.Contains("SoundButton: [SoundOn]", Host.Screen());
            Assert.Equal(1f, AudioListener.volume);
        }

        [Fact]
        public void NoAdsGoesThroughBillingAndOwnedStopsAds()
        {
            LaunchToMenu();
            Host.Tap("NoAddsTapSigTapped");
            // With no payment, neither the purchase nor the restore grants no-ads, and the banner
            // stays up.
            Assert.Contains("[Billing] purchase no_ads: not paid", Printed);
            Host.Tap("OnRestoreTap");
            Assert.Contains("[Billing] restore: nothing restored", Printed);
            Assert.False(Data.NoAdsPurchased.Value);
            Assert.DoesNotContain("banner hidden", Printed);

            UM_InAppPurchaseManager.SetProductOwnedForTests("no_ads");
            // After the product is marked owned, a focus cycle is what refreshes the flag and
            // hides the banner. From then on, three direct interstitial requests show none.
            Host.Focus(false);
            Host.Focus(true);
            Assert.True(Data.NoAdsPurchased.Value);
            Assert.Contains("[Heyzap] banner hidden", Printed);
            for (var i = 0; i < 3; i++)
            {
                Get<ShowInterstitialCommandPseudoSignal>().Dispatch();
            }
            Assert.DoesNotContain("interstitial shown", Printed);
        }

        [Fact]
        public void RewardedVideoGrantsCoinsAndResetsCounters()
        {
            StartRun();
            Lose();
            Host.Tap("OnRestartTap");
            Lose();
            var coins = Data.CurrentCoinCount.Value;
            Host.Tap("OnRewardedVideoTap");
            Assert.Contains("[Heyzap] rewarded video shown tag=default", Printed);
            // Two defeats earn the video offer. Watching it adds 25 coins, zeroes both ad counters
            // and removes the offer label.
            Assert.Equal(coins + 25, Data.CurrentCoinCount.Value);
            Assert.Equal(0, Data.RewardedVideoCounter.Value);
            Assert.Equal(0, Data.InterstitialCounter.Value);
            Assert.DoesNotContain("VideoLabel", Host.Screen());
        }

        [Fact]
        public void ShareRateLeaderboardAndAchievements()
        {
            LaunchToMenu();
            Host.Tap("OnShareTap");
            // The share text carries the best score, which is 0 on a fresh launch.
            Assert.Contains(" message=My best score is 0! Can you beat it? http://play.google.com/store/apps/details?id=", Printed);
            Host.Tap("OnRateTap");
            Assert.Contains("url=market://details?id=com.example.arcade", Printed);
            Host.Tap("OnLeadearboardTap");
            Assert.Contains("[PlayGames] leaderboard shown", Printed);
            Get<ShowAchievementsCommandPseudoSignal>().Dispatch();
            Assert.Contains("[PlayGames] achievements shown", Printed);

            Social.Reset();
            ClearPrinted();
            Host.Tap("OnLeadearboardTap");
            // Once the social state is reset and the log cleared, a leaderboard tap only signs in;
            // the log must hold that single line and no leaderboard.
            Assert.Equal("[PlayGames] signed in", Printed.Trim());
        }

        [Fact]
        public void ProgressIsSavedBetweenLaunches()
        {
            StartRun();
            Host.Wait(2f);
            Lose();
            Host.Tap("OnSoundSettingTap");
            Data.CurrentCoinCount.Value = 40;
            Host.Tap("CharacterTapSigTapped");
            Host.Swipe(1);
            Host.Wait(1f);
            // The swipe moves to position 1, and the purchase leaves 40 − 20 = 20 coins.
            Host.Tap("TryBuyPosition");
            UM_InAppPurchaseManager.SetProductOwnedForTests("no_ads");
            Host.Focus(false);
            Host.Focus(true);
            var best = Data.CurrentBestScore.Value;

            Host.Launch();
            Assert.Equal(20, Data.CurrentCoinCount.Value);
            Assert.Equal(best, Data.CurrentBestScore.Value);
            Assert.True(Data.GarageBuyDictionary.Value[1]);
            Assert.Equal(1, Data.ShipSelectedID.Value);
            Assert.False(Data.SoundEabled.Value);
            // One defeat before the relaunch leaves both ad counters at 1 after it.
            Assert.Equal(1, Data.InterstitialCounter.Value);
            Assert.Equal(1, Data.RewardedVideoCounter.Value);
            // After relaunch the purchase manager no longer reports the product as owned, yet the
            // saved no-ads flag stays true.
            Assert.False(UM_InAppPurchaseManager.instance.IsProductPurchased("no_ads"));
            Assert.True(Data.NoAdsPurchased.Value);
        }

        [Fact]
        public void HelpersForOtherCode()
        {
            var list = Enumerable.Range(0, 20).ToList();
            // Shuffle reorders the list in place and returns the same object; sorting it again
            // must give back all twenty values.
            Assert.Same(list, list.Shuffle());
            Assert.NotEqual(Enumerable.Range(0, 20), list);
            Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
            // A Lerp halfway from black to white gives 0.5 on each of r, g and b.
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), new Color(0f, 0f, 0f).Lerp(new Color(1f, 1f, 1f), 0.5f));
            Assert.Equal("zone", new ADCVideoZone("zone", ADCVideoZoneType.V4VC).zoneId);
            var client = new UnsupportedAppStateClient("unsupported");
            // Both state calls throw NotImplementedException carrying the message given to the
            // constructor, and a null message is rejected there.
            Assert.Equal("unsupported", Assert.Throws<NotImplementedException>(() => client.LoadState(0, null)).Message);
            Assert.Throws<NotImplementedException>(() => client.UpdateState(0, new byte[0], null));
            Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));

            LaunchToMenu();
            var asteroid = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Asteroid"));
            asteroid.transform.position = new Vector3(0f, 0f, 100f);
            Bounds bounds;
            asteroid.CalculateBounds(out bounds);
            // An asteroid placed at z = 100 must have bounds reaching 0.5 past its position on
            // every axis.
            Assert.Equal(new Vector3(0.5f, 0.5f, 100.5f), bounds.max);
            Host.Wait(0.1f);
            // A tenth of a second after spawning, its single mesh renderer's colour is gray times
            // 1.3, that is 0.65 on r, g and b.
            Assert.Equal(Color.gray * 1.3f, asteroid.GetComponentsInChildren<MeshRenderer>().Single().material.color);
        }
    }
}
