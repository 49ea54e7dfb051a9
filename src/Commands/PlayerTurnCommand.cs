/*
 * Flips the ship's turn direction stored in ShipTurnedPhase between -1 and 1.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands
{
    public class PlayerTurnCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            // Zero counts as non-negative: 0 or 1 becomes -1, and -1 becomes 1. After the first
            // turn the value is only ever -1 or 1.
            if (GameModel.DynamicData.ShipTurnedPhase.Value >= 0)
            {
                GameModel.DynamicData.ShipTurnedPhase.Value = -1;
            }
            else
            {
                GameModel.DynamicData.ShipTurnedPhase.Value = 1;
            }
        }
    }
}
