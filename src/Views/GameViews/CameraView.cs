/*
 * Keeps the camera at a fixed offset from the ship along x. Each ship-position update from the
 * model sets both the position and the target to cameraPadding plus the ship's x. Update then
 * slerps toward that target.
 */
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class CameraView : View
    {
        [SerializeField]
        private Vector3 cameraPadding;


        private Vector3 targetPosition;
        private GameObject ShipAnchor;
        
        private Transform cachedT;

        /// <summary>
        /// Hides Component.transform with a cached lookup.
        /// </summary>
        private new Transform transform
        {
            get { return cachedT ?? (cachedT = base.transform); }
        }

        [Inject]
        public IGameModel GameModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.ShipPosition.SubscribeWithInvoke(OnShipPosChanged); 
        }

        protected override void OnDestroy()
        {
            GameModel.DynamicData.ShipPosition.ValueChangedEvent -= OnShipPosChanged;
            base.OnDestroy();
        }

        private void OnShipPosChanged(Vector3 pos)
        {
            var camPos = cameraPadding;
            camPos.x += pos.x;
            // The position jumps straight to the target here, so Update's Slerp only matters if
            // something else moves the camera in between.
            transform.position = camPos;
            targetPosition = camPos;
        }

        private void Update()
        {
            // The factor is Time.deltaTime * 10; at 60 fps that covers about 0.17 of the remaining
            // distance per frame.
            transform.position = Vector3.Slerp(transform.position, this.targetPosition, Time.deltaTime * 10);
        }
    }
}
