/*
 * Begins a new run by clearing the per-game counters, score and ship turn phase, entering the
 * playing state and starting from the first entry of GamePhases.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands
{
    public class StartGameCommand : Command
    {
        [Inject]
        public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            GameModel.DynamicData.CoinsGatheredInThisGame.Value = 0;
            GameModel.DynamicData.BossKilledInThisGame.Value = 0;
            GameModel.DynamicData.CurrentGameState.Value = GameState.GameState;
            GameModel.DynamicData.CurrentGamePhase.Value = GameModel.ScriptableData.GamePhases[0];
            // Phase start score and current score both begin at zero, so progress toward the first
            // phase change counts from the start of the run.
            GameModel.DynamicData.CurrentGamePhaseStartScore.Value = 0;
            GameModel.DynamicData.CurrentScore.Value = 0;
            GameModel.DynamicData.ShipTurnedPhase.Value = 0;
        }
    }
}
