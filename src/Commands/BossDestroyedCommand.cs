/*
 * Handles a boss kill by advancing the game to the next phase, recording the score that phase
 * starts from, counting the kill and playing the boss-defeated sound.
 */
using strange.extensions.command.impl;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views;
using static Assets.Project.Scripts.Signals.ViewSignals;

namespace Assets.Project.Scripts.Commands
{
	public class BossDestroyedCommand : Command
	{
		public BossDestroyedCommand()
		{
		}

		[Inject]
		public IGameModel GameModel { get; set; }

		[Inject]
		public PlayAudioSignal PlayAudioSignal { get; set; }

		public override void Execute()
		{
			GameModel.DynamicData.CurrentGamePhaseStartScore.Value = GameModel.DynamicData.CurrentScore.Value;

			// Picks the phase after the current one by position, so GamePhases must hold an entry
			// at Position + 1.
			GameModel.DynamicData.CurrentGamePhase.Value = GameModel.ScriptableData.GamePhases[GameModel.DynamicData.CurrentGamePhase.Value.Position + 1];

			GameModel.DynamicData.BossKilledInThisGame.Value++;

			PlayAudioSignal.Dispatch (AudioClipType.BossDefeated);
		}
	}
}
