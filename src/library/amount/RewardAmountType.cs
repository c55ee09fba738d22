/*
 * Four reward amount kinds: Fixed, Values, Chanced and Interval.
 */
namespace library.amount {
    public enum RewardAmountType {
        Fixed, Values, Chanced, Interval
    }
}
