/*
 * Counts defeats and shows an interstitial ad once the count reaches the configured threshold,
 * unless no-ads is owned.
 */
using Assets.Project.Scripts.Model.GameModel;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public sealed class ShowInterstitialCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            GameModel.DynamicData.InterstitialCounter.Value++;
            // Equality, not >=: with a threshold of 3, defeats 1 and 2 show nothing, and defeat 3
            // shows the ad and resets the count. With no-ads owned, the count is never reset and
            // keeps rising.
            if (GameModel.DynamicData.InterstitialCounter.Value == GameModel.ScriptableData.Other.DefeatsBeforeInterstitial
                && !GameModel.DynamicData.NoAdsPurchased.Value)
            {
                GameModel.DynamicData.InterstitialCounter.Value = 0;
                HZInterstitialAd.show("default");
            }
        }
    }

    public sealed class ShowInterstitialCommandPseudoSignal : Signal{}
}
