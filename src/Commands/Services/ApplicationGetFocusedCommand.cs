/*
 * Runs when the application regains focus. If a round is being played on the game screen, it
 * requests the pause screen and then pauses the game. Both checks are needed, so a round already
 * paused or over is left alone.
 */
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.CrossSignals;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public class ApplicationGetFocusedCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public PauseGameCommandPseudoSignal PauseGameCommand { get; set; }
        [Inject] public ChangeScreenAttemptSignal ChangeScreenAttempt { get; set; }
        [Inject] public HandlePromoCodesCommandPseudoSignal HandlePromoCodesCommand { get; set; }
        
        public override void Execute()
        {
            if (GameModel.DynamicData.CurrentGameState.Value == GameState.GameState
                && GameModel.DynamicData.CurrentScreenState.Value == ScreenType.GameState)
            {
                ChangeScreenAttempt.Dispatch(ScreenType.Pause);
                PauseGameCommand.Dispatch();
            }
            // The purchase recheck runs on every focus gain, whether or not the game was paused.
            HandlePromoCodesCommand.Dispatch();
        }
    }
    public sealed class ApplicationGetFocusedCommandPseudoSignal : Signal{}
}
