/*
 * Buys a garage ship by ID: if it is not yet owned, its item exists and the player has enough
 * coins, it is marked owned, the cost is deducted, a sound plays and an analytics event is logged.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.ViewSignals;
using Assets.Project.Scripts.Views;
using UnityEngine.Cloud.Analytics;

namespace Assets.Project.Scripts.Commands
{
	public class BuyShipCommand : Command
	{
		public BuyShipCommand()
		{
		}

		[Inject]
		public IGameModel GameModel { get; set; }

		[Inject]
		public PlayAudioSignal PlayAudioSignal { get; set; }

		[Inject]
		public int buyID { get; set; }

		public override void Execute()
		{
			Dictionary<int, bool> buyDictionary = GameModel.DynamicData.GarageBuyDictionary.Value;
			// Unknown IDs are registered as not owned, so the entry stays even if no matching item
			// is found below.
			if (!buyDictionary.ContainsKey (buyID))
			{
				buyDictionary.Add (buyID, false);
			}

			int shipCost = 0;
			if (!buyDictionary[buyID])
			{
				GarageItem garageItem = GameModel.ScriptableData.GarageItems.FirstOrDefault (x => x.Id == buyID);

				if (garageItem != null)
				{
					shipCost = garageItem.Cost;
					if (GameModel.DynamicData.CurrentCoinCount.Value >= shipCost)
					{
						buyDictionary [buyID] = true;
						GameModel.DynamicData.GarageBuyDictionary.Value = buyDictionary;
						// For example, 500 coins and a cost of 300 leave 200.
						GameModel.DynamicData.CurrentCoinCount.Value -= shipCost;
						PlayAudioSignal.Dispatch (AudioClipType.ShipOpen);
						UnityAnalytics.CustomEvent ("ShipPurchased", new Dictionary<string, object>(){
							{"ID", buyID},
							{"Cost", shipCost },
							});
					}
				}
			}
		}
	}
}
