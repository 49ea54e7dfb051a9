/*
 * Plays audio cues driven by the game model. A game-start clip plays when play begins, except when
 * resuming from pause. A best-score clip plays at most once per run, and only while the game
 * screen is shown.
 */
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using strange.extensions.mediation.impl;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class AudioPlayerView : View
    {
        private bool invokedInGame;
        private GameState lastState;

        [Inject]
        public IGameModel GameModel { get; set; }

        [Inject]
        public PlayAudioSignal PlayAudioSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentGameState.SubscribeWithInvoke(OnStateChanged);
            GameModel.DynamicData.CurrentBestScore.SubscribeWithInvoke(OnBestScoreChanged);
        }

        private void OnStateChanged(GameState state)
        {
            // Resuming from Pause neither replays the start clip nor re-arms the best-score cue.
            if (state == GameState.GameState && lastState != GameState.Pause)
            {
                invokedInGame = false;
                PlayAudioSignal.Dispatch(AudioClipType.GameStart);
            }
            lastState = state;
        }

        private void OnBestScoreChanged(int score)
        {
            if (GameModel.DynamicData.CurrentScreenState.Value != ScreenType.GameState)
                return;

            // Once the first best score of a run is heard, later records in the same run stay
            // silent.
            if (!invokedInGame)
                PlayAudioSignal.Dispatch(AudioClipType.BestScore);

            invokedInGame = true;
        }
    }
}
