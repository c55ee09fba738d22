/*
 * Finishes on the first tick at which a child is attached.
 */
namespace coregame.renderer.maneuver.raw {
    public class WaitCompletedManeuver : Maneuver {
        public WaitCompletedManeuver() { }
        protected override bool Execute() { return (Children.Count > 0); }
    }
}
