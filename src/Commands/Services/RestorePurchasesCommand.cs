/*
 * Handles the restore-purchases button. If no-ads is already owned, it just hides the banner. If
 * billing is not initialized, it connects and checks ownership. Otherwise it asks the iOS purchase
 * manager to restore. Both callbacks detach themselves and set NoAdsPurchased only when the no-ads
 * product is reported as owned.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.ServicesModel;
using UnityEngine.Cloud.Analytics;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public sealed class RestorePurchasesCommand : Command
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
            // An uninitialized manager is connected first, and no restore is requested in this
            // branch. Restore runs only once IsInited is true.
            if (!UM_InAppPurchaseManager.instance.IsInited)
            {
                UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
                UM_InAppPurchaseManager.instance.Init();
            }
            else
            {
                IOSInAppPurchaseManager.Instance.OnRestoreComplete += OnRestoreComplete;
                IOSInAppPurchaseManager.Instance.restorePurchases();
            }
        }
        
        private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
        {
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

        private void OnRestoreComplete(ISN_Result result)
        {
            // One-shot handler, removed before the result is read.
            IOSInAppPurchaseManager.Instance.OnRestoreComplete -= OnRestoreComplete;
            if (result.IsSucceeded)
            {
                // Even after a successful restore, ownership is read from the cross-platform
                // manager, and the flag is set only if the product is listed as purchased.
                if (UM_InAppPurchaseManager.instance.IsProductPurchased(ServicesModel.ScriptableData.InApps.NoAdsID))
                {
                    GameModel.DynamicData.NoAdsPurchased.Value = true;
                }
            }
        }
    }

    public sealed class RestorePurchasesCommandPseudoSignal : Signal{}
}
