/*
 * Shows a horizontally scrolling row of ship items and keeps track of the item nearest the center
 * anchor as the centered item. While a finger is on the scroll area, correction is switched off
 * and the centered item follows whichever item is nearest. After release, Update eases the layout
 * so the centered item settles on the anchor. Each change of centered item refreshes the ship name
 * and cost button, and dispatches ShipSelectedSig when the ship is bought. TryBuyPosition sends a
 * buy request for an unbought centered item and then re-reads the bought flags from the model's
 * buy dictionary.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.Api;
using static Assets.Project.Scripts.Signals.ViewSignals;
using GameHelpers.Localize;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Scripts.Views.PageViews
{
    public class PlayerGarageScreenView : BaseView
    {
        /// <summary>
        /// Both signals carry a garage item Id: the centered item's Id for a buy request, and a
        /// bought item's Id for selection.
        /// </summary>
        public sealed class TryBuyGaragePositionSignal : strange.extensions.signal.impl.Signal<int> { }
        public sealed class ShipSelectedSignal : strange.extensions.signal.impl.Signal<int> { }
        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }
        [Inject]
        public TryBuyGaragePositionSignal TryBuyGaragePositionSig { get; set; }
        [Inject]
        public ShipSelectedSignal ShipSelectedSig { get; set; }

        [Inject]
        public IGameModel GameModel { get; set; }

        #region editor fields
        [SerializeField]
        private GameObject garageItemPrefab;
        [SerializeField]
        private Text coinsText;
        [SerializeField]
        private Text costText;
        [SerializeField]
        private GameObject costButtonGameObject;
        [SerializeField]
        private Text shipNameText;
        [SerializeField]
        private Text boughtCountText;
        [SerializeField]
        private GameObject layoutGroup;
        [SerializeField]
        private Transform layoutCenterAnchor;
        [SerializeField]
        private ScrollRect scrollRect;
        [SerializeField]
        private TapEventsHandler tapHandler;
        [SerializeField]
        GarageItemView[] itemViews;
        #endregion
        public Transform CenterAnchor { get { return layoutCenterAnchor; } }
        /// <summary>
        /// The item currently nearest the anchor, or null before one is picked;
        /// OnSelectedItemChanged is subscribed to it in Init.
        /// </summary>
        private DynamicValue<GarageItemView> centeredItem = new DynamicValue<GarageItemView>(null, string.Empty);        
        /// <summary>
        /// False while the pointer is held on the scroll area. While false, buying and
        /// auto-centering are blocked and Update lets the centered item track the nearest one.
        /// </summary>
        private bool enabledCorrection = true;

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentCoinCount.SubscribeWithInvoke(OnCoinsCountChanged);
            // This runs before centeredItem is subscribed, so the Bought flags are set by the time
            // OnSelectedItemChanged reads item.Bought.
            Layoutpositions();
            tapHandler.OnPointerDownEvent += OnScrollTouchedDown;
            tapHandler.OnPointerUpEvent += OnScrollTouchedUp;
            centeredItem.SubscribeWithInvoke(OnSelectedItemChanged);
            // The event's dictionary argument is not relied on, because Layoutpositions overwrites
            // it with the model's current value.
            GameModel.DynamicData.GarageBuyDictionary.ValueChangedEvent += Layoutpositions;
        }

        public void TryBuyPosition()
        {
            // A buy needs a centered item that is not yet bought and no finger on the scroll.
            // Afterwards the flags and panel are refreshed so a result already written to the buy
            // dictionary shows at once.
            if (centeredItem.Value != null && !centeredItem.Value.Bought && enabledCorrection)
            {
                TryBuyGaragePositionSig.Dispatch(centeredItem.Value.Id);
                Layoutpositions();
                OnSelectedItemChanged(centeredItem.Value);
            }            
        }

        /// <summary>
        /// Walks the garage items in the model and matches each to its view by Id. Items without a
        /// view are logged and skipped. An item counts as bought only when its key is present with
        /// the value true, so an entry {3:false} leaves item 3 unbought.
        /// </summary>
        public void Layoutpositions(Dictionary<int, bool> dic = null)
        {
            foreach (var it in GameModel.ScriptableData.GarageItems)
            {
                var garageItem = it;
                var garItemView = itemViews.FirstOrDefault(x => x.Id == garageItem.Id);
                if (garItemView == null)
                {
                    Debug.Log("error null");
                    continue;
                }

                dic = GameModel.DynamicData.GarageBuyDictionary.Value;
                garItemView.Bought = dic.ContainsKey(garItemView.Id) && dic[garItemView.Id];
            }
        }

        public void OnScrollTouchedDown()
        {
            enabledCorrection = false;
        }

        public void OnScrollTouchedUp()
        {
            enabledCorrection = true;
        }

        public override void Show(bool fast = false)
        {
            base.Show(fast);
            SetSelectedItem();
        }

        /// <summary>
        /// The bought counter is refreshed only when the coin count changes, not when the buy
        /// dictionary alone changes.
        /// </summary>
        private void OnCoinsCountChanged(int count)
        {
            coinsText.text = count.ToString();

            var dic = GameModel.DynamicData.GarageBuyDictionary.Value;
            // Only entries stored as true count: a refused buy is recorded as false.
            int boughtCount = dic.Count(x => x.Value);
            int itemsCount = GameModel.ScriptableData.GarageItems.Length;
            // With entries {1:true, 2:false, 5:true} and six garage items, this reads "2/6".
            boughtCountText.text = boughtCount + "/" + itemsCount;
        }



        private void OnSelectedItemChanged(GarageItemView item)
        {
            // A null item falls back to the view of the ship whose Id is stored in ShipSelectedID.
            if(item == null)
            {
                item = itemViews.FirstOrDefault(x => x.Id == GameModel.DynamicData.ShipSelectedID.Value);
            }

            // The list sound plays only while the Character screen is the current one.
            if (GameModel.DynamicData.CurrentScreenState.Value == ScreenType.Character)
            {
                AudioSignal.Dispatch(AudioClipType.ShipList);
            }

            var itemModel = GameModel.ScriptableData.GarageItems
                        .FirstOrDefault(x => x.Id == item.Id);

            if (itemModel != null)
            {
                shipNameText.text = Localizer.Instance.GetString(itemModel.ShipName);
            }
            bool itemBought = item.Bought;
            // Centering a bought ship hides the cost button and selects that ship straight away,
            // so scrolling alone changes the selection. If an unbought ship has no garage item in
            // the model, the button is left as it was.
            if (itemBought)
            {                
                costButtonGameObject.gameObject.SetActive(false);
                ShipSelectedSig.Dispatch(item.Id);                               
            }
            else
            {
                var garageItem = GameModel.ScriptableData.GarageItems
                        .FirstOrDefault(x => x.Id == item.Id);
                if (garageItem != null)
                {
                    costButtonGameObject.gameObject.SetActive(true);                    
                    costText.text = garageItem.Cost.ToString();
                }                
            }
        }

        /// <summary>
        /// Shifts the whole layout so the selected ship's view lands on the anchor. For example, an
        /// item at x 5 with the anchor at x 2 gives deltaX 3, and the layout moves by -3.
        /// </summary>
        private void SetSelectedItem()
        {
            int selectedId = GameModel.DynamicData.ShipSelectedID.Value;
            var selectedItemView = itemViews.FirstOrDefault(x => x.Id == selectedId);
            if(selectedItemView != null)
            {
                 var deltaX = selectedItemView.transform.position.x - layoutCenterAnchor.position.x; 
                 layoutGroup.transform.Translate(new Vector3(-deltaX, 0, 0));
            }
        }

        private void Update()
        {
            // Update acts only when nothing is centered or the centered item is more than 0.1
            // units off the anchor. GetNearestElement returns null only when itemViews is empty.
            if (centeredItem.Value == null || Math.Abs(centeredItem.Value.transform.position.x - layoutCenterAnchor.position.x) > 0.1f)
            {                
                var nearest = GetNearestElement();
                if (nearest == null)
                {
                    return;                    
                }

                if (!enabledCorrection)
                {
                    // While held, the centered item is re-picked every frame and no correction
                    // runs. After release, the last item picked here is the one that gets
                    // centered.
                    centeredItem.Value = nearest.GetComponent<GarageItemView>();
                }
                
                if (!enabledCorrection)
                {
                    return;
                }

                if(centeredItem.Value == null)
                {
                    return;
                }

                float currentX = centeredItem.Value.transform.position.x;
                // Mathf.Lerp clamps t to 0..1, so each frame moves a fraction of the remaining
                // gap. For example, a gap of 2 with deltaTime 0.02 gives t 0.06, so the layout
                // moves 0.12 this frame, easing in until it is within 0.1.
                float targetX = Mathf.Lerp(currentX, layoutCenterAnchor.position.x, Time.deltaTime * 3);
                float delta = targetX - currentX;


                layoutGroup.transform.Translate(Vector3.right * delta);
            }            
        }

        /// <summary>
        /// Scans linearly and seeds the result with the first element. On a tie the earlier element
        /// is kept, because the comparison is strict.
        /// </summary>
        private Transform GetNearestElement()
        {
            Transform nearestTr = null;
            foreach (var element in itemViews)
            {
                if (nearestTr == null)
                {
                    nearestTr = element.transform;
                    continue;
                }

                float deltaElement = Mathf.Abs(element.transform.position.x - layoutCenterAnchor.position.x);
                float deltaNearest = Mathf.Abs(nearestTr.position.x - layoutCenterAnchor.position.x);

                if (deltaElement < deltaNearest)
                {
                    nearestTr = element.transform;
                }
            }

            return nearestTr;
        }
    }
}
