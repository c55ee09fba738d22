/*
 * Grows the trap object uniformly from zero at three times ElapsedTime, clamps at full size once
 * ElapsedTime exceeds 1/3, and returns true from then on.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw {
    public class ZoomTrapManeuver : Maneuver {
        readonly ui.x.raw.XObj _trap;

        public ZoomTrapManeuver(ui.x.raw.XObj trap) {
            _trap = trap;
        }

        protected override bool Execute() {
            var scale = ElapsedTime * 3;
            var result = scale > 1;
            if (result) scale = 1;
            _trap.ScaleX.Set(scale);
            _trap.ScaleY.Set(scale);
            return result;
        }

    }
}
