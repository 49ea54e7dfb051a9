/*
 * Ends a round. It first raises the best score if needed, then dispatches the lose sound, the
 * score push, the interstitial check and the rewarded-video tracking. It then switches the game
 * and screen states to GameOver. Last, it sends a GameOver analytics event with this game's score,
 * coins and bosses. The per-game tallies it reports are zeroed again by the restart command.
 */
using System.Collections.Generic;
using Assets.Project.Scripts.Commands.Services;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using Assets.Project.Scripts.Views;
using strange.extensions.command.impl;
using UnityEngine.Cloud.Analytics;

namespace Assets.Project.Scripts.Commands
{
    public class GameOverCommand : Command
    {
        [Inject] public PushScoreCommandPseudoSignal PushScoreCommand { get; set; }
        [Inject] public ShowInterstitialCommandPseudoSignal ShowInterstitialCommand { get; set; }
        [Inject] public TrackRewardedVideoCommandPseudoSignal TrackRewardedVideoCommand { get; set; }
        [Inject] public PlayAudioSignal AudioSignal { get; set; }
        [Inject] public IGameModel GameModel { get; set; }
        
        public override void Execute()
        {
            // Strictly greater only: with best 40 and score 55 the best becomes 55, while a score
            // of 30 or 40 leaves it at 40. This runs before the score push is dispatched, so that
            // command reads the updated best.
            if (GameModel.DynamicData.CurrentBestScore.Value < GameModel.DynamicData.CurrentScore.Value)
            {
                GameModel.DynamicData.CurrentBestScore.Value = GameModel.DynamicData.CurrentScore.Value;
            }
            AudioSignal.Dispatch(AudioClipType.Lose);
            PushScoreCommand.Dispatch();
            ShowInterstitialCommand.Dispatch();
            TrackRewardedVideoCommand.Dispatch();
            GameModel.DynamicData.CurrentGameState.Value = GameState.GameOver;
            GameModel.DynamicData.CurrentScreenState.Value = ScreenType.GameOver;
            const string eventName = "GameOver";
            // The values are read after the state change, and they are the same numbers the player
            // just saw on the game-over screen.
            var values = new Dictionary<string, object>
                             {
                                 {"Score", GameModel.DynamicData.CurrentScore.Value},
                                 {"CoinsGathered", GameModel.DynamicData.CoinsGatheredInThisGame.Value},
                                 {"BossesKilled", GameModel.DynamicData.BossKilledInThisGame.Value}
                             };
            UnityAnalytics.CustomEvent(eventName, values);
        }
    }
}
