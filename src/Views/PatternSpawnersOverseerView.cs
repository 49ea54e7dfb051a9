/*
 * Resets the level of every assigned pattern spawner each time the model's game state becomes
 * GameState; other states do nothing.
 */
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Scripts.Views
{
    public class PatternSpawnersOverseerView : strange.extensions.mediation.impl.View
    {
        [Inject]
        public IGameModel GameModel { get; set; }

        [SerializeField]
        private PatternSpawner[] Spawners;

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentGameState.SubscribeWithInvoke(OnGameStateChanged);
        }

        private void OnGameStateChanged(GameState state)
        {
            if (state == GameState.GameState)
            {
                foreach (var spawner in Spawners)
                {
                    // Empty slots in the serialized array are skipped.
                    if (spawner != null)
                    {
                        spawner.ResetLevel();
                    }
                }
            }
        }
    }
}
