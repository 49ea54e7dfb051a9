/*
 * Copies the injected newValue unchanged into the model's normalized boss health value; no
 * clamping or scaling happens here.
 */
using strange.extensions.command.impl;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views;
using static Assets.Project.Scripts.Signals.ViewSignals;

namespace Assets.Project.Scripts.Commands
{
	public class BossHPChangeCommand : Command
	{
		public BossHPChangeCommand()
		{
		}

		[Inject]
		public IGameModel GameModel { get; set; }

		[Inject]
		public float newValue { get; set; }

		public override void Execute()
		{
			GameModel.DynamicData.CurrentBossHpNormalized.Value = newValue;
		}
	}
}
