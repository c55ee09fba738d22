/*
 * Adds a prebuilt element to its parent when reached, finishing at once so chained steps start in
 * the same tick.
 */
using ui.x;
using ui.x.raw;

namespace coregame.renderer.maneuver.raw {
    public class CreateElementManeuver : Maneuver {
        private readonly XObj _parent;
        private readonly XObj _target;
        public CreateElementManeuver(XObj parent, XObj target) {
            _parent = parent;
            _target = target;
        }
        protected override bool Execute() {
            _parent.Add(_target);
            return true;
        }
    }
}
