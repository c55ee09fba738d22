/*
 * Two Facebook condition kinds, Login and Share; Login is default.
 */
namespace library.eventCondition.eventCondition.facebook {
    public enum FacebookType {
        Login, Share
    }
}
