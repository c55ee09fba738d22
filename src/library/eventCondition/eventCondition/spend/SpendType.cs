/*
 * Two spend kinds, Resource and Refillable, matching EarnType's members.
 */
namespace library.eventCondition.eventCondition.spend {
    public enum SpendType {
        Resource, Refillable
    }
}
