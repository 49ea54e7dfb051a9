/*
 * Leaves a game for the main menu. It puts Time.timeScale back to 1, undoing a pause's zero, and
 * resets the game state to DefaultState and the screen to the main menu.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Commands
{
    public class GoToMainMenuCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        public override void Execute()
        {
            Time.timeScale = 1;
            GameModel.DynamicData.CurrentGameState.Value = GameState.DefaultState;
            GameModel.DynamicData.CurrentScreenState.Value = ScreenType.MainMenuState;
        }
    }
}
