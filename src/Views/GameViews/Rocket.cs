using static Assets.Project.Scripts.Signals.ViewSignals;

using System;
using UnityEngine;
using strange.extensions.mediation.impl;



namespace Assets.Project.Scripts.Views.GameViews
{
  /// <summary>
  /// Moves left at a constant speed; shot down only by a Bullet-type obstacle, and then leaves a
  /// coin and a blast effect where it was.
  /// </summary>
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
      IObstacle component = col.GetComponent<IObstacle>();
      // Anything not tagged as a Bullet, including the ship, passes through without effect.
      if (component == null || component.ObstacleType != ObstacleType.Bullet)
        return;
      AudioSignal.Dispatch(AudioClipType.RocketBlast);
      GameObject instance = UnityEngine.Object.Instantiate<GameObject>(CoinPrefab);
      GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(blowPrefab);
      // Both spawned objects are placed before this rocket is destroyed, while its position is
      // still readable.
      instance.transform.position = transform.position;
      gameObject.transform.position = transform.position;
      UnityEngine.Object.Destroy(this.gameObject);
    }
  }
}
