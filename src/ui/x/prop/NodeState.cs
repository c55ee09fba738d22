/*
 * Node states. Valid is 0, so it is the enum's default value.
 */
namespace ui.x.prop {
    public enum NodeState {
        Valid = 0,
        Modified,
        Unknown
    }
}
