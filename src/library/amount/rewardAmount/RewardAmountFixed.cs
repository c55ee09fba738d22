/*
 * Reward amount holding one integer, read from "value"; its type reports Fixed.
 */
using utils.SimpleJSON;

namespace library.amount.rewardAmount {
    public class RewardAmountFixed : RewardAmount {
        public readonly int Value;

        public RewardAmountFixed( JSONNode config ) : base( config ) {
            Value = config["value"].AsInt;
        }

        public override RewardAmountType GetRewardAmountType() {
            return RewardAmountType.Fixed;
        }
    }
}
