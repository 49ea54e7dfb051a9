/*
 * Switches the model's current screen to the injected target type and plays a click sound on every
 * call, even when the target equals the current screen.
 */
using strange.extensions.command.impl;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using Assets.Project.Scripts.Views;

namespace Assets.Project.Scripts.Commands
{
	public class ChangeCurrentScreenCommand : Command
	{
		public ChangeCurrentScreenCommand()
		{
		}

		[Inject]
		public IGameModel GameModel { get; set; }

		[Inject]
		public ScreenType targetType { get; set; }

		[Inject]
		public PlayAudioSignal PlayAudioSignal { get; set; }

		public override void Execute()
		{
			GameModel.DynamicData.CurrentScreenState.Value = targetType;
			PlayAudioSignal.Dispatch (AudioClipType.Click);
		}
	}
}
