/*
 * Holds one reward entry: an integer type id and an amount, with parsing of the amount left to
 * RewardAmount.FromJSON.
 */
using JetBrains.Annotations;
using library.amount;
using library.item;
using utils.SimpleJSON;

namespace library.reward.rewardItems {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class RewardItem {
        public readonly int TypeId;
        public readonly RewardAmount Amount;

        public RewardItem(JSONNode config) {
            TypeId = config["typeId"].AsInt;
            Amount = RewardAmount.FromJSON(config["amount"]); 
        }
    }
}
