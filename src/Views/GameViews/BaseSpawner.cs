/*
 * Base for timed spawners. Update calls the virtual Spawn each time spawnPeriod seconds
 * accumulate, but only while the model's state and phase allow it. Subscriptions made in Init
 * re-evaluate that permission on every state or phase change, and OnDestroy removes them.
 * Subclasses override Spawn and may override ResolveSpawnAvailability.
 */
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class BaseSpawner : View
    {
        [SerializeField] protected float spawnPeriod;

        protected float SpawnTimeCounter;
        protected float randomApplyer;
        protected bool  shouldSpawn;

        [Inject]
        public IGameModel GameModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentGameState.SubscribeWithInvoke(OnStateChanged);
            GameModel.DynamicData.CurrentGamePhase.SubscribeWithInvoke(GamePhaseChanged);
        }

        protected override void OnDestroy()
        {
            GameModel.DynamicData.CurrentGameState.ValueChangedEvent -= OnStateChanged;
            GameModel.DynamicData.CurrentGamePhase.ValueChangedEvent -= GamePhaseChanged;
            base.OnDestroy();
        }

        private void OnStateChanged(GameState state)
        {
            randomApplyer = Random.Range(0, spawnPeriod);
            // A state change restarts the timer; a phase change keeps it running.
            SpawnTimeCounter = 0;
            shouldSpawn = ResolveSpawnAvailability(state, GameModel.DynamicData.CurrentGamePhase.Value);
        }

        private void GamePhaseChanged(GamePhase phase)
        {
            shouldSpawn = ResolveSpawnAvailability(GameModel.DynamicData.CurrentGameState.Value, phase); 
        }

        protected virtual bool ResolveSpawnAvailability(GameState state, GamePhase phase)
        {
            // Spawning is allowed only in Level or Boss phases, and only while the state is play
            // or pause.
            var phaseAllowed = phase.PhaseType == GamePhaseType.Level || phase.PhaseType == GamePhaseType.Boss;
            var gameStateAllowed = state == GameState.GameState || state == GameState.Pause;
            return phaseAllowed && gameStateAllowed;
        }

        protected virtual void Spawn()
        {

        }

        private void Update()
        {
            if (!shouldSpawn)
                return;

            SpawnTimeCounter += Time.deltaTime;
            // randomApplyer is added to both sides and cancels out, so the test is effectively
            // SpawnTimeCounter > spawnPeriod. E.g. with a period of 2, the first spawn comes just
            // after 2 seconds.
            if (SpawnTimeCounter + randomApplyer > spawnPeriod + randomApplyer)
            {
                // Resetting to 0 rather than subtracting the period drops any leftover time past
                // the threshold.
                SpawnTimeCounter = 0;
                Spawn();
            }
        }
    }
}
