/*
 * Counts defeats towards offering a rewarded video, and refreshes the availability flag from
 * Heyzap's loaded state.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public sealed class TrackRewardedVideoCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            // An unloaded video is fetched and the offer withdrawn, while the counter still
            // advances below.
            if (!HZIncentivizedAd.isAvailable("default"))
            {
                HZIncentivizedAd.fetch("default");
                GameModel.DynamicData.RewardedVideoIsAvailable.Value = false;
            }
            GameModel.DynamicData.RewardedVideoCounter.Value++;
            // At or above the threshold, not equal: with a threshold of 2, the offer appears from
            // the second defeat on, once a video is loaded. The offer stays until a completed view
            // resets the counter.
            if (GameModel.DynamicData.RewardedVideoCounter.Value >= GameModel.ScriptableData.Other.DefeatsBeforeRewardedVideo
                && HZIncentivizedAd.isAvailable("default"))
            {
                GameModel.DynamicData.RewardedVideoIsAvailable.Value = true;
            }
        }
    }

    public sealed class TrackRewardedVideoCommandPseudoSignal : Signal{}
}
