/*
 * Handles the no-ads purchase button. If no-ads is already owned, it just hides the banner. If
 * billing is not initialized, it connects and checks ownership. Otherwise it starts the purchase
 * flow. Each callback detaches itself and sets NoAdsPurchased on success, which hides the banner
 * through the handler in the services setup.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.ServicesModel;
using UnityEngine.Cloud.Analytics;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public class PurchaseNoAdsCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public IServicesModel ServicesModel { get; set; }
        public override void Execute()
        {
            // Already owned: only hide the banner, with no store call.
            if (GameModel.DynamicData.NoAdsPurchased.Value)
            {
                HZBannerAd.hide();
                return;
            }
            // In this branch the purchase flow is not started; it only connects and records an
            // existing purchase. The flow itself runs only in the else branch.
            if (!UM_InAppPurchaseManager.instance.IsInited)
            {
                UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
                UM_InAppPurchaseManager.instance.Init();
            }
            else
            {
                UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFinished;
                UM_InAppPurchaseManager.instance.Purchase(ServicesModel.ScriptableData.InApps.NoAdsID);
            }
        }

        private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
        {
            // One-shot handler: it checks ownership only when the connection succeeded.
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
        
        private void OnPurchaseFinished(UM_PurchaseResult result)
        {
            // One-shot handler. Only a successful purchase sets the flag and reports a fixed-price
            // transaction to Unity Analytics.
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFinished;
            if (result.isSuccess)
            {
                GameModel.DynamicData.NoAdsPurchased.Value = true;
                UnityAnalytics.Transaction("NoAds", new decimal(2), "USD", null, null);
            }
        }
    }

    public sealed class PurchaseNoAdsCommandPseudoSignal : Signal{}
}
