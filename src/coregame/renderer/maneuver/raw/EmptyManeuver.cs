/*
 * Does nothing and finishes at once, so its children start on activation.
 */
namespace coregame.renderer.maneuver.raw {
    public class EmptyManeuver : Maneuver {
        public EmptyManeuver() { }
        protected override bool Execute() { return true; }
    }
}
