/*
 * Reward amount chosen from a list. Each element of the "values" array is read with AsInt and
 * appended in order, so [5, 10, 20] gives Values 5, 10, 20; the type reports Values.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace library.amount.rewardAmount {
    public class RewardAmountValues : RewardAmount {
        public readonly List<int> Values;

        public RewardAmountValues( JSONNode config ) : base( config ) {
            Values = new List<int>();
            JSONArray values = config["values"].AsArray;
            foreach ( JSONNode value in values ) {
                var v = value.AsInt;
                Values.Add( v );
            }
        }

        public override RewardAmountType GetRewardAmountType() {
            return RewardAmountType.Values;
        }
    }
}
