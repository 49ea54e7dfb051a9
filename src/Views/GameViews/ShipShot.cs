/*
 * Moves a projectile along movingDirection at shotSpeed per second and exposes its damage and
 * obstacle type. A Bullet-type shot flags itself when it hits a Boss, and an Obstacle-type shot
 * when it hits a Ship. The flagged shot is removed in its next Update through SmartDestroy.
 */
using Assets.Project.Scripts.Views.Common;


using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
  public class ShipShot : MonoBehaviour, IObstacle, IShipShot
  {
    [SerializeField]
    private float shotSpeed;
    [SerializeField]
    private Vector3 movingDirection;
    [SerializeField]
    private float shotDamage;
    [SerializeField]
    private ObstacleType obstacleType;
    private bool shouldBeDestroyed;

    public float damage
    {
      get
      {
        return this.shotDamage;
      }
    }

    public void Update()
    {
      if (this.shouldBeDestroyed)
      {
        gameObject.SmartDestroy();
      }
      else
      {
        // Local position is changed, so the direction is relative to the parent if the shot has
        // one.
        this.transform.localPosition += this.movingDirection * this.shotSpeed * Time.deltaTime;
      }
    }

    private void OnTriggerEnter(Collider col)
    {
      IObstacle obstacle = col.GetComponent<IObstacle>();
      if (obstacle == null || !(obstacle.ObstacleType == ObstacleType.Boss && this.obstacleType == ObstacleType.Bullet || obstacle.ObstacleType == ObstacleType.Ship && this.obstacleType == ObstacleType.Obstacle))
        return;
      this.shouldBeDestroyed = true;
    }

    public ObstacleType ObstacleType
    {
      get
      {
        return this.obstacleType;
      }
    }
  }
}
