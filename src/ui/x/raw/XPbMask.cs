/*
 * A mask whose width follows a value property: it passes a default width to XMask, so the base
 * layout asks GetNaturalWidth, which scales the fixed width by the value.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;

namespace ui.x.raw {
    public class XPbMask : XMask {
        private readonly Prop<double> _value;
        private readonly double _width;

        public XPbMask(
            Prop<double> value, Prop<bool> show, double width, U height, double padL, double padR, double padT,
            double padB, Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY,
            double angle, double opacity, int z, Anchor alignment, string id
        ) : base(show, U.Default, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle,
            opacity, z, alignment, id) {
            _value = value;
            _width = width;
        }



        protected override Prop<double> GetNaturalWidth() {
            // A value of 0.25 with a width of 200 gives 50 layout units.
            return _value.Map(v => v * _width);
        }
    }
}
