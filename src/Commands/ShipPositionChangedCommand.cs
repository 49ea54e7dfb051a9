/*
 * Stores the ship's new position in the shared game model and turns its x coordinate into a score.
 * When that score beats the current one, it updates the current and best scores and may advance
 * the game phase. The phase advances only outside boss phases with a positive LevelTime, once the
 * score gained since the phase began exceeds LevelTime.
 */
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Commands
{
    public class ShipPositionChangedCommand : Command
    {
        [Inject]
        public IGameModel GameModel { get; set; }

        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }

        [Inject]
        public Vector3 newPos { get; set; }

        private const float paddedX = 0.8f;

        public override void Execute()
        {
            GameModel.DynamicData.ShipPosition.Value = newPos;
            // Score is the whole units past x = 0.8: x = 5.3 gives floor(4.5) = 4, and any x below
            // 0.8 gives a negative score, which is ignored.
            var score = Mathf.FloorToInt(newPos.x - paddedX);
            // The score only rises; an equal or lower value leaves the model untouched.
            if (score >= 0 && GameModel.DynamicData.CurrentScore.Value < score)
            {
                OnScoreChanged(score);
            }
        }

        public void OnScoreChanged(int score)
        {
            GameModel.DynamicData.CurrentScore.Value = score;
            if (score > GameModel.DynamicData.CurrentBestScore.Value)
            {
                GameModel.DynamicData.CurrentBestScore.Value = score;
            }

            var levelTime = GameModel.DynamicData.CurrentGamePhase.Value.LevelTime;
            if (levelTime > 0f && GameModel.DynamicData.CurrentGamePhase.Value.PhaseType != GamePhaseType.Boss)
            {
                var phaseStartScore = GameModel.DynamicData.CurrentGamePhaseStartScore.Value;
                // With LevelTime 10 and a phase start score of 20, a score of 31 advances the
                // phase but 30 does not.
                if (score - phaseStartScore > levelTime)
                {
                    GameModel.DynamicData.CurrentGamePhaseStartScore.Value = score;
                    var position = GameModel.DynamicData.CurrentGamePhase.Value.Position;
                    // Position is used as the index, so the next phase is the following entry of
                    // GamePhases.
                    GameModel.DynamicData.CurrentGamePhase.Value =
                        GameModel.ScriptableData.GamePhases[position + 1];

                    if (GameModel.DynamicData.CurrentGamePhase.Value.PhaseType == GamePhaseType.Boss)
                    {
                        // Entering a boss phase restores boss HP to full.
                        GameModel.DynamicData.CurrentBossHpNormalized.Value = 1f;
                    }
                }
            }
        }
    }
}
