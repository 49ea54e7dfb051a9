/*
 * Stores the injected ship id in the model's ShipSelectedID without checking it against any range.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands
{
    public class SelectShipCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public int SelectedId { get; set; }
        public override void Execute()
        {
            GameModel.DynamicData.ShipSelectedID.Value = SelectedId;
        }
    }
}
