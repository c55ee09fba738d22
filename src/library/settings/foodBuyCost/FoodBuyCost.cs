/*
 * Parses food purchase pricing: two flat CostItem lists under "x1" and "x10", plus a list of
 * FoodBuyLot offers. Each offer pairs a food amount with its own cost list. Every list is created
 * first and then filled in array order, so none of them is ever null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using library.root;
using library.settings.foodBuyCost.foodBuyCostLots;
using utils.SimpleJSON;

namespace library.settings.foodBuyCost {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class FoodBuyCost {
        public readonly List<CostItem> X1;
        public readonly List<CostItem> X10;
        /// <summary>
        /// Lots carry per-offer costs that are separate from the flat X1 and X10 lists; the code
        /// does not derive one from the other.
        /// </summary>
        public readonly List<FoodBuyLot> Lots;
        
        public FoodBuyCost(JSONNode config) {
            X1 = new List<CostItem>();
            JSONArray x1ArrayJson = config["x1"].AsArray;
            foreach (JSONNode x1 in x1ArrayJson) {
                CostItem costItem = new CostItem(x1);
                if (costItem != null) {
                    X1.Add(costItem);
                }
            }

            X10 = new List<CostItem>();
            JSONArray x10ArrayJson = config["x10"].AsArray;
            foreach (JSONNode x10 in x10ArrayJson) {
                CostItem costItem = new CostItem(x10);
                if (costItem != null) {
                    X10.Add(costItem);
                }
            }

            Lots = new List<FoodBuyLot>();
            JSONArray lotsArrayJson = config["lots"].AsArray;
            foreach (JSONNode lot in lotsArrayJson) {
                FoodBuyLot foodBuyLot = new FoodBuyLot(lot);
                if (foodBuyLot != null) {
                    Lots.Add(foodBuyLot);
                }
            }
        }
    }
}
