/*
 * Resumes play by returning the game model to the playing state, restoring Unity's normal time
 * scale and showing the game screen.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Project.Scripts.Model.GameModel;

namespace Assets.Project.Scripts.Commands 
{
    public class UnPauseGameCommand : Command
    {
        [Inject]
        public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            GameModel.DynamicData.CurrentGameState.Value = GameState.GameState;
            // A time scale of 1 lets time-scaled updates run at normal speed again.
            Time.timeScale = 1;
            GameModel.DynamicData.CurrentScreenState.Value = ScreenType.GameState;
        }
    }
}
