/*
 * Moves an element in a straight line from its position at activation to a target over a duration.
 */
using ui.x;
using ui.x.raw;
using UnityEngine;

namespace coregame.renderer.maneuver.raw {
    public class MoveElementManeuver : Maneuver {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly XObj _element;
        private readonly Vector2 _to;

        private Vector2 _from;

        public MoveElementManeuver(XObj element, double x1, double y1, double duration = -1, Easing easing = null) {
            _element = element;
            _duration = duration;
            _to = new Vector2((float) x1, (float) y1);
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init() {
            // Read at activation, so the move starts from wherever earlier steps left the element.
            _from = new Vector2((float)_element.X.Get(), (float)_element.Y.Get());
        }

        protected override bool Execute() {
            double p;
            bool b;
            // A duration of zero or less, the default -1, places the element at the target on the
            // first tick.
            if (_duration <= 0) {
                p = 1;
                b = true;
            } else {
                p = ElapsedTime / _duration;
                b = (p >= 1);
            }
            if (p > 1) 
                p = 1;
            // Example: (0, 0) to (144, 288) over 0.2, at 0.1 elapsed with Linear: p 0.5 gives (72,
            // 144). Positions pass through float.
            MoveTo(Vector2.Lerp(_from, _to, (float)_easing.Map(p)));
            return b;
        }

        private void MoveTo(Vector2 target) {
            _element.X.Set(target.x);
            _element.Y.Set(target.y);
        }
    }
}
