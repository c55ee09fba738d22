/*
 * Animates an element's opacity from its value at activation to a target.
 */
using ui.x;
using ui.x.raw;

namespace coregame.renderer.maneuver.raw {
    public class FadeElementManeuver : Maneuver {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly XObj _element;
        private readonly double _to;
        private double _from;

        public FadeElementManeuver(XObj element, double toOpacity, double duration = -1, Easing easing = null) {
            _element = element;
            _duration = duration;
            _to = toOpacity;
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init() {
            // Read at activation, not at construction, so it fades from whatever opacity earlier
            // steps left.
            _from = _element.Opacity.Get();
        }

        protected override bool Execute() {
            double p;
            bool b;
            // A duration of zero or less, the default -1, jumps straight to the target.
            if (_duration <= 0) {
                p = 1;
                b = true;
            } else {
                p = ElapsedTime / _duration;
                b = p >= 1;
            }
            if (p > 1) p = 1;
            // Example: 1 to 0 over 0.7 with Squared, at 0.35 elapsed: p is 0.5, mapped to 0.25,
            // giving opacity 0.75.
            _element.Opacity.Set(_from + (_to - _from) * _easing.Map(p));

            return b;
        }
    }
}
