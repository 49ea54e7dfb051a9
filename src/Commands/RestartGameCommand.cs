/*
 * Starts a fresh round. It clears the per-game coin and boss tallies, restores normal time, enters
 * the game state and screen, and rewinds the phase and score to their starting values.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Commands
{
    public class RestartGameCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        public override void Execute()
        {
            GameModel.DynamicData.CoinsGatheredInThisGame.Value = 0;
            GameModel.DynamicData.BossKilledInThisGame.Value = 0;
            Time.timeScale = 1;
            GameModel.DynamicData.CurrentGameState.Value = GameState.DefaultState;
            // Assigning DefaultState first means the state passes through it even when it was
            // already GameState.
            GameModel.DynamicData.CurrentGameState.Value = GameState.GameState;
            GameModel.DynamicData.CurrentScreenState.Value = ScreenType.GameState;
            // GamePhases must contain at least one entry, or indexing element 0 throws.
            GameModel.DynamicData.CurrentGamePhase.Value = GameModel.ScriptableData.GamePhases[0];
            GameModel.DynamicData.CurrentGamePhaseStartScore.Value = 0;
            GameModel.DynamicData.CurrentScore.Value = 0;
        }
    }
}
