/*
 * Kill and Take, listed opposite to MissionType's Take then Kill.
 */
namespace library.eventCondition.eventCondition.coregame {
    public enum CoregameType {
        Kill, Take
    }
}
