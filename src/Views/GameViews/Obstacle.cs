/*
 * Lets a collider report an inspector-chosen type through IObstacle, which is how Coin detects the
 * Ship.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class Obstacle : MonoBehaviour, IObstacle
    {
        [SerializeField] private ObstacleType obsType;       

        public ObstacleType ObstacleType { get { return obsType; } }
    }
}
