/*
 * Starts every third-party service in a fixed sequence: Unity Analytics, Flurry, Heyzap ads,
 * Google Play Games sign-in and in-app billing. The ad listeners and the billing callback write
 * into the game model's dynamic data. A NoAdsPurchased change handler hides the banner, which ties
 * the purchase flag to the ad setup.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.ServicesModel;
using UnityEngine.Cloud.Analytics;
using Analytics;

namespace Assets.Project.Scripts.Commands.Services
{
    public sealed class InitServicesCommand : Command
    {
        [Inject] public IServicesModel ServicesModel { get; set; }
        [Inject] public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            InitUnityAnalytics();
            InitFlurry();
            InitHeyzap();
            InitGameServices();
            InitInApps();
        }

        private void InitUnityAnalytics()
        {
            UnityAnalytics.StartSDK(ServicesModel.ScriptableData.UnityAnalytics.ID);
        }

        private void InitFlurry()
        {
            IAnalytics analytics = MonoSingleton<Flurry>.Instance;
            analytics.StartSession(ServicesModel.ScriptableData.Flurry.IphoneID,
                                   ServicesModel.ScriptableData.Flurry.AndroidID);
        }

        private void InitHeyzap()
        {
            HeyzapAds.start(ServicesModel.ScriptableData.Heyzapp.ID, HeyzapAds.FLAG_NO_OPTIONS);

            // Rewarded-video listener: a failed fetch marks the video unavailable, and a completed
            // view grants the reward.
            HZIncentivizedAd.AdDisplayListener videoListener = delegate(string adState, string adTag)
                {
                    if (adState.Equals("fetch_failed"))
                    {
                        GameModel.DynamicData.RewardedVideoIsAvailable.Value = false;
                    }
                    // On completion the video is hidden, both ad counters restart from 0, the
                    // configured coin reward is added, and the next video is fetched. For example,
                    // with a reward of 50 and 100 coins held, the player ends with 150.
                    if (adState.Equals("incentivized_result_complete"))
                    {
                        GameModel.DynamicData.RewardedVideoIsAvailable.Value = false;
                        GameModel.DynamicData.RewardedVideoCounter.Value = 0;
                        GameModel.DynamicData.InterstitialCounter.Value = 0;
                        GameModel.DynamicData.CurrentCoinCount.Value += ServicesModel.ScriptableData.InApps.CoinsAfterWatchingVideo;
                        HZIncentivizedAd.fetch("default");
                        UnityAnalytics.CustomEvent("RewardedVideoWatched", new Dictionary<string, object>());
                    }
                };
            HZIncentivizedAd.addDisplayListener(videoListener);
            // When no video is loaded at start-up, the flag is cleared and loading begins right
            // away.
            if (!HZIncentivizedAd.isAvailable("default"))
            {
                GameModel.DynamicData.RewardedVideoIsAvailable.Value = false;
                HZIncentivizedAd.fetch("default");
            }

            HZBannerAd.AdDisplayListener bannerListener = delegate(string adState, string adTag)
            {
                if (adState.Equals("loaded"))
                {
                    UnityAnalytics.CustomEvent("BannerLoaded", new Dictionary<string, object>());
                }
            };
            HZBannerAd.setDisplayListener(bannerListener);
            // The banner is shown only when no-ads is not yet owned. A later purchase hides it
            // through NoAdsPurchased.
            if (!GameModel.DynamicData.NoAdsPurchased.Value)
            {
                HZBannerAd.show(HZBannerAd.POSITION_BOTTOM);
            }

            HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag)
            {
                if (adState.Equals("show"))
                {
                    UnityAnalytics.CustomEvent("InterstitialWatched", new Dictionary<string, object>());
                }
            };
            HZInterstitialAd.setDisplayListener(interstitialListener);
        }

        private void InitGameServices()
        {
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate(success => { });
        }

        private void InitInApps()
        {
            // The callback is attached before Init, so a connection that finishes during Init
            // still reaches it.
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
            // This subscription stays for the command's lifetime, so any later change of the flag
            // to true hides the banner.
            GameModel.DynamicData.NoAdsPurchased.ValueChangedEvent += NoAdsPurchased;
            UM_InAppPurchaseManager.instance.Init();
        }

        private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
        {
            // The callback is one-shot, and ownership is checked only when the billing connection
            // succeeded.
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
            if (result.isSuccess)
            {
                if (UM_InAppPurchaseManager.instance.IsProductPurchased(ServicesModel.ScriptableData.InApps.NoAdsID))
                {
                    if (!GameModel.DynamicData.NoAdsPurchased.Value)
                    {
                        GameModel.DynamicData.NoAdsPurchased.Value = true;
                    }
                }
            }
        }

        private void NoAdsPurchased(bool purchased)
        {
            if (purchased)
            {
                HZBannerAd.hide();
            }
        }
    }

    public sealed class InitServicesCommandPseudoSignal : Signal
    {
    }
}
