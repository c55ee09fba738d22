/*
 * Five event kinds, matching EventConditionEvent member for member, in order.
 */
namespace library.eventCondition.eventCondition {
    public enum EventConditionEvents {
        Spend, Earn, Facebook, Coregame, Complete
    }
}
