/*
 * Moves a rocket toward negative x at shotSpeed units per second. When its trigger touches an
 * obstacle of type Bullet, it plays the blast sound, spawns a coin and a blast effect at its own
 * position, and destroys itself.
 */
using static Assets.Project.Scripts.Signals.ViewSignals;

using System;
using UnityEngine;
using strange.extensions.mediation.impl;



namespace Assets.Project.Scripts.Views.GameViews
{
  public class Rocket : View
  {
    [SerializeField]
    private float shotSpeed;
    [SerializeField]
    private GameObject blowPrefab;
    [SerializeField]
    private GameObject CoinPrefab;

    [Inject]
    public PlayAudioSignal AudioSignal { get; set; }

    public void Update()
    {
      transform.position -= Vector3.right * shotSpeed * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider col)
    {
      IObstacle obstacle = col.GetComponent<IObstacle>();
      // Colliders without an IObstacle component, and obstacles of any other type, are ignored.
      if (obstacle == null || obstacle.ObstacleType != ObstacleType.Bullet)
        return;
      AudioSignal.Dispatch(AudioClipType.RocketBlast);
      GameObject coin = Instantiate(CoinPrefab);
      GameObject blow = Instantiate(blowPrefab);
      coin.transform.position = transform.position;
      blow.transform.position = transform.position;
      Destroy(this.gameObject);
    }
  }
}
