/*
 * Builds a reward as a list of RewardItem objects, one per entry of the config's "items" array,
 * kept in array order.
 */
using System.Collections.Generic;
using library.reward.rewardItems;
using utils.SimpleJSON;

namespace library.reward {
    public class Reward {
        public readonly List<RewardItem> Items;
        
        public Reward(JSONNode config) {
            Items = new List<RewardItem>();
            // When there is no "items" entry the list stays empty rather than null, so callers can
            // iterate Items directly.
            if (config["items"] != null) {
                JSONArray rewardItems = config["items"].AsArray;
                foreach (JSONNode rewardItem in rewardItems) {
                    RewardItem rewardItemObj = new RewardItem(rewardItem);
                    if (rewardItemObj != null) {
                        Items.Add(rewardItemObj);
                    }
                }
            }
        }
    }
}
