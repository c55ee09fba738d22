/*
 * Base for reward amount settings read from JSON. The constructor keeps the "type" string, and
 * FromJSON picks a subclass by that same string (fixed, values, chanced or interval), throwing
 * ArgumentOutOfRangeException for anything else. Callers can switch on GetRewardAmountType instead
 * of testing subclasses.
 */
using library.amount.rewardAmount;
using utils.SimpleJSON;

namespace library.amount {
    public abstract class RewardAmount {

        public readonly string Type;

        public abstract RewardAmountType GetRewardAmountType();

        public RewardAmount( JSONNode config ) {
            Type = config["type"].Value;
        }

        public static RewardAmount FromJSON(JSONNode config) {
            var type = config["type"].Value;

            switch (type)
            {
                case "fixed":
                    return new RewardAmountFixed(config);
                case "values":
                    return new RewardAmountValues(config);
                case "chanced":
                    return new RewardAmountChanced(config);
                case "interval":
                    return new RewardAmountInterval(config);
                default:
                    throw new System.ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
