/*
 * Pauses play by marking the game state Pause and freezing Unity's scaled time.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Commands
{
    public class PauseGameCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        public override void Execute()
        {
            GameModel.DynamicData.CurrentGameState.Value = GameState.Pause;
            // A time scale of 0 stops time-scaled updates; the restart and main-menu commands set
            // it back to 1.
            Time.timeScale = 0;
        }
    }

    public sealed class PauseGameCommandPseudoSignal : Signal{}
}
