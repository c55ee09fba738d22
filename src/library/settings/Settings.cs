/*
 * Gathers game-wide settings from one JSON object: name validation rules, the cost list for
 * changing a name, food purchase costs and core-game settings. Each part is parsed by its own
 * class from the matching key, in the order written. A failure in any of them propagates out of
 * this constructor, and no partial Settings is produced.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using library.root;
using library.settings.foodBuyCost;
using library.settings.nameValidate;
using utils.SimpleJSON;
using library.settings.coregame;

namespace library.settings {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class Settings {
        public readonly NameValidate NameValidate;
        public readonly List<CostItem> ChangeNameCost;
        public readonly FoodBuyCost FoodBuyCost;
        public readonly CoreGameSettings Coregame;
        
        public Settings(JSONNode config) {
            NameValidate = new NameValidate(config["nameValidate"]);

            ChangeNameCost = new List<CostItem>();
            JSONArray changeNameCostArrayJson = config["changeNameCost"].AsArray;
            foreach (JSONNode changeNameCost in changeNameCostArrayJson) {
                CostItem costItem = new CostItem(changeNameCost);
                if (costItem != null) {
                    ChangeNameCost.Add(costItem);
                }
            }
            
            FoodBuyCost = new FoodBuyCost(config["foodBuyCost"]);
            
            Coregame = new CoreGameSettings(config["coregame"]);
        }
    }
}
