/*
 * Counts a coin pickup, but only while the game state is GameState. It raises both the running
 * coin total and this game's tally, then dispatches the coin-take sound.
 */
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using Assets.Project.Scripts.Views;
using strange.extensions.command.impl;

namespace Assets.Project.Scripts.Commands
{
    public class CoinCollectedCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public PlayAudioSignal PlayAudioSignal { get; set; }

        public override void Execute()
        {
            // Pickups reported in pause, game-over or menu states are dropped, so neither counter
            // moves and no sound plays.
            if (GameModel.DynamicData.CurrentGameState.Value == GameState.GameState)
            {
                GameModel.DynamicData.CurrentCoinCount.Value++;
                GameModel.DynamicData.CoinsGatheredInThisGame.Value++;
                PlayAudioSignal.Dispatch(AudioClipType.CoinTake);
            }
        }
    }
}
