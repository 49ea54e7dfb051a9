/*
 * Keeps one instance of the currently selected garage ship as a child of this view at its local
 * origin. On each screen-state change it reads ShipSelectedID and rebuilds the instance only when
 * the selection differs from the one already built.
 */
using Assets.Project.Scripts.Model.GameModel;

using UnityEngine;
using Assets.Project.Scripts.Model.Api;
using strange.extensions.mediation.impl;



namespace Assets.Project.Scripts.Views.GameViews
{
  public class ShipChangerView : View
  {
    private int currentShipIDSelected;
    /// <summary>
    /// -1 means no ship has been built yet, so the first call instantiates unless the selected ID
    /// is itself -1.
    /// </summary>
    private int currentShipInstanced = -1;
    private GameObject instancedShip;

    [Inject]
    public IGameModel GameModel { get; set; }

    [PostConstruct]
    public void Init()
    {
      GameModel.DynamicData.CurrentScreenState.SubscribeWithInvoke(ScreenStateChanged);
    }

    private void ScreenStateChanged(ScreenType state)
    {
      this.currentShipIDSelected = this.GameModel.DynamicData.ShipSelectedID.Value;
      if (this.instancedShip && this.currentShipIDSelected != this.currentShipInstanced)
        Destroy(this.instancedShip);
      if (this.currentShipIDSelected == this.currentShipInstanced)
        return;
      // The selected ID is used directly as an index into GarageItems.
      this.instancedShip = Instantiate<GameObject>(this.GameModel.ScriptableData.GarageItems[this.currentShipIDSelected].Prefab);
      this.instancedShip.transform.SetParent(this.transform);
      this.instancedShip.transform.localPosition = Vector3.zero;
      this.currentShipInstanced = this.currentShipIDSelected;
    }
  }
}
