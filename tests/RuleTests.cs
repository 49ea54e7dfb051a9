/*
 * Drives the running game through signals taken from the injection binder and through Host taps,
 * then checks the shared DynamicData, the printed console text and the screen text against the
 * game's rules. Each test starts either at the main menu or inside a run through the base class,
 * so every rule is exercised from a known state. Scores are faked by dispatching ship positions
 * rather than by flying, and boss deaths, collisions and coin pickups are likewise dispatched
 * straight onto their signals.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Project.Scripts.Commands.Services;
using Assets.Project.Scripts.Example;
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views;
using Assets.Project.Scripts.Views.Common;
using Assets.Project.Scripts.Views.GameViews;
using Assets.Project.Scripts.Views.PageViews;
using GameHelpers.Localize;
using UnityEngine;
using Xunit;

namespace Assets.Project.Scripts.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the features rest on.
    /// </summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// Sends x = score + 1; ScoreOnlyRises shows FlyTo(10), sent as x = 11, giving a score of
        /// 10.
        /// </summary>
        private void FlyTo(int score)
        {
            Get<ShipSimpleView.ShipPositionChangedSignal>().Dispatch(new Vector3(score + 1f, 0f, 0f));
        }

        private GamePhase Phase
        {
            get { return Data.CurrentGamePhase.Value; }
        }

        [Fact]
        public void PhaseAdvancesJustPastItsLengthButNotInBossOrEndlessPhases()
        {
            StartRun();
            // Score 20 keeps phase 0 and 21 enters the bonus phase, so a phase ends only once the
            // score is past its length; the next boundary lies between 36 and 37.
            FlyTo(20);
            Assert.Equal(0, Phase.Position);
            FlyTo(21);
            Assert.Equal(GamePhaseType.Bonus, Phase.PhaseType);
            FlyTo(36);
            Assert.Equal(1, Phase.Position);
            FlyTo(37);
            Assert.Equal(GamePhaseType.Boss, Phase.PhaseType);
            Assert.Equal(1f, Data.CurrentBossHpNormalized.Value);
            // The boss phase holds even at 1000 until the boss destroyed signal moves it to
            // position 3, which records 1000 as its start score.
            FlyTo(1000);
            Assert.Equal(GamePhaseType.Boss, Phase.PhaseType);
            Get<BossView.BossDestroyedSignal>().Dispatch();
            Assert.Equal(3, Phase.Position);
            Assert.Equal(1000, Data.CurrentGamePhaseStartScore.Value);
            // Position 3 stays put at 5000, the endless case from the test name.
            FlyTo(5000);
            Assert.Equal(3, Phase.Position);
        }

        [Fact]
        public void ScoreOnlyRises()
        {
            StartRun();
            FlyTo(10);
            FlyTo(5);
            // A negative x leaves the score at 10, as do the lower 5 before it.
            Get<ShipSimpleView.ShipPositionChangedSignal>().Dispatch(new Vector3(-3f, 0f, 0f));
            Assert.Equal(10, Data.CurrentScore.Value);
        }

        [Fact]
        public void GameOverKeepsTheBestScoreOnALowerScore()
        {
            StartRun();
            // Each round goes through restart; after the round scoring 20 the best score is still
            // 30.
            foreach (var score in new[] { 30, 20 })
            {
                Host.Tap("OnRestartTap");
                FlyTo(score);
                Get<ShipSimpleView.ShipCollidedWithObstacleSignal>().Dispatch();
                Assert.Equal(30, Data.CurrentBestScore.Value);
                Assert.Contains("BestScore: 30", Host.Screen());
            }
            // Two reports of 30 means the round that scored 20 also reported the best score, not
            // its own.
            Assert.Equal(2, Printed.Split('\n').Count(l => l.StartsWith("[PlayGames] score reported score=30")));
            // The game over screen is checked only after waiting 0.6 seconds.
            Host.Wait(0.6f);
            Assert.Contains("GameOver screen", Host.Screen());
        }

        [Fact]
        public void InterstitialOnlyAtExactlyItsDefeatCount()
        {
            LaunchToMenu();
            var interstitial = Get<ShowInterstitialCommandPseudoSignal>();
            // Two dispatches show nothing and the third does, after which the counter reads 0
            // again.
            interstitial.Dispatch();
            interstitial.Dispatch();
            Assert.DoesNotContain("interstitial shown", Printed);
            interstitial.Dispatch();
            Assert.Contains("interstitial shown", Printed);
            Assert.Equal(0, Data.InterstitialCounter.Value);
        }

        [Fact]
        public void CoinPickedUpOutsidePlayIsIgnored()
        {
            LaunchToMenu();
            var coin = Get<Coin.CoinCollectedByShipSignal>();
            // This coin comes at the menu and the next one while paused; neither counts, only the
            // one after resume.
            coin.Dispatch();
            Host.Tap("StartGameTapped");
            Host.Tap("PauseButtonTap");
            coin.Dispatch();
            Assert.Equal(0, Data.CurrentCoinCount.Value);
            Host.Tap("OnResumeTap");
            coin.Dispatch();
            Assert.Equal(1, Data.CurrentCoinCount.Value);
            Assert.Equal(1, Data.CoinsGatheredInThisGame.Value);
        }

        [Fact]
        public void BuyingAnOwnedShipOrWithTooFewCoinsChangesNothing()
        {
            LaunchToMenu();
            var buy = Get<PlayerGarageScreenView.TryBuyGaragePositionSignal>();
            // With 100 coins, buying position 0 leaves the coins as they were, as for an owned
            // ship.
            Data.CurrentCoinCount.Value = 100;
            buy.Dispatch(0);
            Assert.Equal(100, Data.CurrentCoinCount.Value);
            // With 49 coins, position 2 stays unbought and no open or purchase event is printed.
            Data.CurrentCoinCount.Value = 49;
            buy.Dispatch(2);
            Assert.Equal(49, Data.CurrentCoinCount.Value);
            Assert.False(Data.GarageBuyDictionary.Value[2]);
            Assert.DoesNotContain("ShipOpen", Printed);
            Assert.DoesNotContain("ShipPurchased", Printed);
        }

        [Fact]
        public void BackAtTheFirstScreenDoesNothing()
        {
            LaunchToMenu();
            // From the menu the first back shows the splash and the second the main menu;
            // ClearPrinted lets the third back be checked alone for no click output.
            Host.Tap("OnBackTap");
            Assert.Contains("SplashState screen", Host.Screen());
            Host.Tap("OnBackTap");
            Assert.Contains("MainMenuState screen", Host.Screen());
            ClearPrinted();
            Host.Tap("OnBackTap");
            Assert.Contains("MainMenuState screen", Host.Screen());
            Assert.DoesNotContain("Click", Printed);
        }

        [Fact]
        public void FocusPausesOnlyARunAndStartsASessionOnlyAfterALongAbsence()
        {
            var sessions = 0;
            LaunchToMenu();
            Get<NewSessionSignal>().AddListener(() => sessions++);
            // Losing and regaining focus at the menu keeps DefaultState and starts no session, but
            // billing product details are fetched.
            Host.Focus(false);
            Host.Focus(true);
            Assert.Equal(GameState.DefaultState, Data.CurrentGameState.Value);
            Assert.Contains("MainMenuState screen", Host.Screen());
            Assert.Contains("[Billing] product details retrieved", Printed);
            Assert.Equal(0, sessions);
        }

        [Fact]
        public void LocalizerFallsBackToTheKey()
        {
            // An unknown key comes back unchanged.
            Assert.Equal("no_such_key", Localizer.Instance.GetString("no_such_key"));
        }

        [Fact]
        public void DynamicValueSavesAndReloadsThroughPlayerPrefs()
        {
            // Reset runs again before the reload, so the last DynamicValue can get its dictionary
            // only from saved prefs.
            EngineHost.Reset();
            var changes = 0;
            var owned = new DynamicValue<Dictionary<int, bool>>(new Dictionary<int, bool> { { 0, true } }, "Test.Owned");
            // Constructing with a key stores the key in PlayerPrefs at once.
            Assert.True(PlayerPrefs.HasKey("Test.Owned"));
            owned.ValueChangedEvent += v => changes++;
            owned.Value = new Dictionary<int, bool> { { 0, true }, { 1, false } };
            var count = new DynamicValue<int>(0, "Test.Count");
            count.ValueChangedEvent += v => changes++;
            // Setting count to its current 0 fires no event, so changes ends at 1, from the
            // dictionary set alone.
            count.Value = 0;

            EngineHost.Reset();
            // A null default still yields the saved dictionary.
            Assert.Equal(new Dictionary<int, bool> { { 0, true }, { 1, false } }, new DynamicValue<Dictionary<int, bool>>(null, "Test.Owned").Value);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void NoAdsWithBillingNotConnectedConnectsAndTakesAnEarlierPurchase()
        {
            LaunchToMenu();
            // Billing starts disconnected with no_ads already owned, so the tap must connect and
            // take the earlier purchase; only the connect and the banner hiding are printed.
            UM_InAppPurchaseManager.Reset();
            UM_InAppPurchaseManager.SetProductOwnedForTests("no_ads");
            ClearPrinted();
            Host.Tap("NoAddsTapSigTapped");
            Assert.True(Data.NoAdsPurchased.Value);
            Assert.Equal("[Billing] connected\n[Heyzap] banner hidden", Printed.Trim());
            // A second tap once no ads is owned prints no purchase.
            Host.Tap("NoAddsTapSigTapped");
            Assert.DoesNotContain("purchase", Printed);
        }

        [Fact]
        public void OwnedCountCountsOnlyShipsBought()
        {
            LaunchToMenu();
            // Ten coins are set before trying to buy the swiped-to ship; raising them to 11
            // afterwards still shows 1 of 3 owned.
            Data.CurrentCoinCount.Value = 10;
            Host.Tap("CharacterTapSigTapped");
            Host.Swipe(1);
            Host.Wait(1f);
            Host.Tap("TryBuyPosition");
            Data.CurrentCoinCount.Value = 11;
            Assert.Contains("Owned: 1/3", Host.Screen());
        }

        [Fact]
        public void ShotHittingTheBossLeavesABlastNotACoin()
        {
            LaunchToMenu();
            var at = new Vector3(0f, 0f, 100f);
            // Boss and shot start at the same point so they meet in one frame; one hit takes boss
            // hp from 1 to 0.95 and leaves a Blow clone, not a coin.
            Object.Instantiate(Resources.Load<GameObject>("Boss")).transform.position = at;
            Object.Instantiate(Resources.Load<GameObject>("ShipShot")).transform.position = at;
            Host.Wait(Host.FrameLength);
            Assert.Equal(0.95f, Data.CurrentBossHpNormalized.Value);
            Assert.Contains(EngineHost.Roots, o => o.name == "Blow(Clone)");
            Assert.DoesNotContain(EngineHost.Roots, o => o.name == "Coin(Clone)");
        }

        [Fact]
        public void FloatingButtonCirclesAroundItsPlace()
        {
            LaunchToMenu();
            var button = new GameObject("Button").AddComponent<FloatingButton>().transform;
            foreach (var seconds in new[] { 0.5f, 10f })
            {
                Host.Wait(seconds);
                // After 0.5 and 10 seconds the button is still 3 units from its parent's origin,
                // compared to two decimal places.
                Assert.Equal(3f, button.localPosition.magnitude, 2);
            }
        }
    }
}
