/*
 * Reward amount given as a list of chanced variants. The constructor builds one ChancedVariants
 * per element of the "variants" array, in array order. GetRewardAmountType reports Chanced, so
 * callers can recognise this shape without a type test.
 */
using System.Collections.Generic;
using library.amount.rewardAmount.chancedVariants;
using utils.SimpleJSON;

namespace library.amount.rewardAmount {
    public class RewardAmountChanced : RewardAmount {
        public readonly List<ChancedVariants> Variants;

        public RewardAmountChanced( JSONNode config ) : base( config ) {
            Variants = new List<ChancedVariants>();

            foreach ( JSONNode item in config["variants"].AsArray ) {
                var variant = new ChancedVariants( item );
                if ( variant != null ) {
                    Variants.Add( variant );
                }
            }
        }

        public override RewardAmountType GetRewardAmountType() {
            return RewardAmountType.Chanced;
        }
    }
}
