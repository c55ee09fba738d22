/*
 * Describes one food offer: the integer amount from "foodAmount" and the CostItem entries from its
 * "cost" array, which list what that offer costs.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using library.root;
using utils.SimpleJSON;

namespace library.settings.foodBuyCost.foodBuyCostLots {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class FoodBuyLot {
        public readonly int FoodAmount;
        public readonly List<CostItem> Cost;
        
        public FoodBuyLot(JSONNode config) {
            FoodAmount = config["foodAmount"].AsInt;
            
            // One lot can hold several cost items, for example two entries with different type
            // ids, and all of them are kept in order.
            Cost = new List<CostItem>();
            JSONArray costsArrayJson = config["cost"].AsArray;
            foreach (JSONNode cost in costsArrayJson) {
                CostItem costItem = new CostItem(cost);
                if (costItem != null) {
                    Cost.Add(costItem);
                }
            }
        }
    }
}
