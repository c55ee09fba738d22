/*
 * Two earn kinds, Resource and Refillable; same members as SpendType.
 */
namespace library.eventCondition.eventCondition.earn {
    public enum EarnType {
        Resource, Refillable
    }
}
