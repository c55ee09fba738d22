/*
 * Five event kinds, same members and order as EventConditionEvents.
 */
namespace library.eventCondition {
    public enum EventConditionEvent {
        Spend, Earn, Facebook, Coregame, Complete
    }
}
