/*
 * Instantiates the boss prefab carried by a game phase when the phase changes to Boss type. The
 * boss is placed at bossSpawnAnchor and parented under this spawner. It reacts only to raised
 * phase-change events, with no immediate invoke at Init.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class BossSpawner : View
    {
        [SerializeField] private Transform bossSpawnAnchor;

        [Inject]
        public IGameModel GameModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentGamePhase.ValueChangedEvent += PhaseChanged;
        }

        protected override void OnDestroy()
        {
            GameModel.DynamicData.CurrentGamePhase.ValueChangedEvent -= PhaseChanged;
            base.OnDestroy();
        }

        private void PhaseChanged(GamePhase newPhase)
        {
            if (newPhase.PhaseType == GamePhaseType.Boss)
                SpawnBoss(newPhase.BossPrefab);
        }

        private void SpawnBoss(GameObject bossPrefab)
        {
            // A Boss phase with no prefab is logged and skipped.
            if (bossPrefab == null)
            {
                Debug.Log("bossPrefab is missiong");
                return;
            }

            GameObject b = Instantiate<GameObject>(bossPrefab);
            b.transform.position = bossSpawnAnchor.position;
            // Position is set before parenting, and SetParent keeps the world position by default.
            b.transform.SetParent(transform);
        }
    }
}
