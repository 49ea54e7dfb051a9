/*
 * Places a randomly chosen rocket prefab at a random x within the spawn zone, with local y set to
 * spawnZone.y, relative to this spawner, and then flattens it onto world y = 0. Spawning is
 * allowed only during a Level phase while the game is running or paused.
 */
using System;
using UnityEngine;
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;



namespace Assets.Project.Scripts.Views.GameViews
{
  public class RocketSpawner : BaseSpawner
  {
    [SerializeField]
    private GameObject[] rocketPrefabs;
    [SerializeField]
    private Vector2 spawnZone;

    protected override void Spawn()
    {
      if (this.rocketPrefabs == null)
      {
        Debug.Log("Error, no rockets in prefab list");
      }
      else
      {
        // Integer Random.Range excludes its maximum, so the index stays within 0..Length-1.
        GameObject rocket = Instantiate(this.rocketPrefabs[UnityEngine.Random.Range(0, this.rocketPrefabs.Length)]);
        rocket.transform.parent = this.transform;
        // Example: spawnZone (4, 3) gives local x between -2 and 2 and local y 3, before world y
        // is reset below.
        rocket.transform.localPosition = new Vector3(UnityEngine.Random.Range(-this.spawnZone.x / 2f, this.spawnZone.x / 2f), this.spawnZone.y, 0.0f);
        // Clearing the parent keeps the world position just set, so the rocket then moves
        // independently of the spawner.
        rocket.transform.parent = null;
        Vector3 position = rocket.transform.position;
        position.y = 0.0f;
        rocket.transform.position = position;
      }
    }

    protected override bool ResolveSpawnAvailability(GameState state, GamePhase phase)
    {
      return phase.PhaseType == GamePhaseType.Level && (state == GameState.GameState || state == GameState.Pause);
    }
  }
}
