/*
 * A pickup that dispatches a collected signal and destroys itself when its trigger touches an
 * object whose IObstacle reports Ship type.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class Coin : View
    {
        public sealed class CoinCollectedByShipSignal : Signal
        {
        }

        [Inject]
        public CoinCollectedByShipSignal CoinCollectedByShipSig { get; set; }
        
        private void OnTriggerEnter(Collider col)
        {
            var obstacle = col.GetComponent<IObstacle>();
            // Colliders without an IObstacle component return null and are ignored.
            if(obstacle != null && obstacle.ObstacleType == ObstacleType.Ship)
            {
                CoinCollectedByShipSig.Dispatch();
                Destroy(gameObject);
            }
        }
    }
}
