/*
 * A timed spawner for Bonus phases. It overrides the base availability so coins appear only in
 * Bonus phases during play or pause. Each coin is a random prefab placed at a random x across
 * spawnZone.x, with a random yaw, at world y 0.
 */
using Assets.Project.Scripts.Model.GameModel;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class CoinsSpawner : BaseSpawner
    {
        [SerializeField] private GameObject[] coinPrefab;
        [SerializeField] Vector2 spawnZone;

        protected override bool ResolveSpawnAvailability(GameState state, GamePhase phase)
        {
            var phaseAllowed = phase.PhaseType == GamePhaseType.Bonus;
            var gameStateAllowed = state == GameState.GameState || state == GameState.Pause;
            return phaseAllowed && gameStateAllowed;
        }

        protected override void Spawn()
        {
            if (coinPrefab == null || coinPrefab.Length == 0)
            {
                Debug.Log("Error, no asteroids in prefab list");
                return;
            }

            GameObject go = Instantiate(coinPrefab[Random.Range(0, coinPrefab.Length)]);
            // Uses the same placement as AsteroidSpawner: offset in local space under the spawner,
            // detach, then flatten y to 0.
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3( Random.Range(-spawnZone.x/2, spawnZone.x/2) , spawnZone.y, 0);
            go.transform.parent = null;
            go.transform.localRotation = Quaternion.Euler(0, Random.Range(0f, 360f),0 );

            var pos = go.transform.position;
            pos.y = 0;
            go.transform.position = pos;

        }
    }
}
