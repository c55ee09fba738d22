/*
 * Scales an element uniformly from its scale at activation to a target over a duration.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw {
    public class ScaleElementManeuver : Maneuver {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly XObj _element;
        private readonly double _to;
        private double _from;

        public ScaleElementManeuver(XObj element, double toScale, double duration = -1, Easing easing = null) {
            _element = element;
            _duration = duration;
            _to = toScale;
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init() {
            // Only ScaleX is read. Both axes are then set to the same value, so an uneven starting
            // scale becomes uniform.
            _from = _element.ScaleX.Get();
        }

        protected override bool Execute() {
            double p;
            bool b;
            // A duration of zero or less, the default -1, jumps to the target.
            if (_duration <= 0) {
                p = 1;
                b = true;
            } else {
                p = ElapsedTime / _duration;
                b = p >= 1;
            }
            if (p > 1) p = 1;
            // Example: 1 to 2 over 0.7 with Linear; at 0.35 elapsed both scales become 1.5.
            _element.ScaleX.Set(_from + (_to - _from) * _easing.Map(p));
            _element.ScaleY.Set(_from + (_to - _from) * _easing.Map(p));

            return b;
        }
    }
}
