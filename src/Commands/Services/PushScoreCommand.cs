using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.ServicesModel;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    /// <summary>
    /// Sends the best score, not the last run's score, to the leaderboard.
    /// </summary>
    public sealed class PushScoreCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public IServicesModel ServicesModel { get; set; }

        public override void Execute()
        {
            var bestScore = GameModel.DynamicData.CurrentBestScore.Value;
            // Skipped when not signed in; the score is sent again at the next game over.
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(bestScore, ServicesModel.ScriptableData.GameServices.AndroidLeaderboardID,
                                   success => { });
            }
        }
    }

    public sealed class PushScoreCommandPseudoSignal : Signal{}
}
