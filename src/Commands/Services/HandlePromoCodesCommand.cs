/*
 * Rechecks the no-ads purchase after product details are fetched again. Execute subscribes to the
 * retrieval-finished event before requesting the details, and the handler sets NoAdsPurchased once
 * the product is owned.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.ServicesModel;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    /// <summary>
    /// Checks if promo codes are available. Usefull from switching between application focuses.
    /// </summary>
    public class HandlePromoCodesCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public IServicesModel ServicesModel { get; set; }

        public override void Execute()
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();
        }

        private void OnRetriveProductsFinised(BillingResult result)
        {
            // Unsubscribing first makes the handler fire once per Execute, so repeated focus gains
            // don't stack up handlers.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
            // The billing result itself is not inspected; ownership is read from the purchase
            // manager. The flag only ever moves to true here, never back to false.
            if (UM_InAppPurchaseManager.instance.IsProductPurchased(ServicesModel.ScriptableData.InApps.NoAdsID)
                && !GameModel.DynamicData.NoAdsPurchased.Value)
            {
                GameModel.DynamicData.NoAdsPurchased.Value = true;
            }
        }
    }
    public sealed class HandlePromoCodesCommandPseudoSignal : Signal{}
}
