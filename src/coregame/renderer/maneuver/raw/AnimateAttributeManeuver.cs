/*
 * An empty class with no members or base type.
 */
namespace coregame.renderer.maneuver.raw {
    public class AnimateAttributeManeuver { }
}
