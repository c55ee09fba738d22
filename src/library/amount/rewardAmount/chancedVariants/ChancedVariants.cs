/*
 * One chanced variant: an integer chance and the integer value it carries, both read from JSON.
 */
using utils.SimpleJSON;

namespace library.amount.rewardAmount.chancedVariants {
    public class ChancedVariants {
        public readonly int Chance;
        public readonly int Value;

        public ChancedVariants( JSONNode config ) {
            Chance = config["chance"].AsInt;
            Value = config["value"].AsInt;
        }
    }
}
