/*
 * Flips the shared sound-enabled flag in the game model, so each execution switches sound between
 * on and off.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands
{
    public class SoundToggleCommand : Command
    {
        [Inject]
        public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            GameModel.DynamicData.SoundEabled.Value = !GameModel.DynamicData.SoundEabled.Value;
        }
    }
}
