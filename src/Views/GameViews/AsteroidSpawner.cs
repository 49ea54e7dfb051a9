/*
 * Spawns a random asteroid prefab each time BaseSpawner's timer fires. It is placed at a random x
 * across spawnZone.x centred on the spawner, detached with a random yaw, and then flattened to
 * world y 0.
 */
using Assets.Project.Scripts.Views.Common;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class AsteroidSpawner : BaseSpawner
    {
        [SerializeField] private GameObject[] asteroidPrefabs;
        [SerializeField] Vector2 spawnZone;

        protected override void Spawn()
        {
            if (asteroidPrefabs == null || asteroidPrefabs.Length == 0)
            {
                Debug.Log("Error, no asteroids in prefab list");
                return;
            }

            GameObject go = Instantiate(asteroidPrefabs[Random.Range(0, asteroidPrefabs.Length)]);
            go.transform.parent = transform;
            // Parenting first makes the offset apply in the spawner's local space; the world
            // position is kept after detaching.
            go.transform.localPosition = new Vector3( Random.Range(-spawnZone.x/2, spawnZone.x/2) , spawnZone.y, 0);
            go.transform.parent = null;
            go.transform.localRotation = Quaternion.Euler(0, Random.Range(0f, 360f),0 );

            var pos = go.transform.position;
            pos.y = 0;
            go.transform.position = pos;

        }
    }
}
