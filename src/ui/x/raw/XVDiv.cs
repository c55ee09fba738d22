/*
 * Stacks children vertically with a gap of padY between neighbours. CalcHeight sizes the container
 * and shares leftover height among the children in outputs. CalcY then places each child's center
 * from the top down, shifted by the alignment.
 */
using System;
using System.Linq;
using ui.q.types;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw
{
    public class XVDiv : XObj
    {
        private readonly double _padY;

        public XVDiv(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB, Layout layout,
            Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, double padY, string id) :
            base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z,
                alignment, id, null)
        {
            _padY = padY;
        }

        protected override void CalcHeight(ALayouter<double> thisValue,
            System.Collections.Generic.List<ALayouter<double>> inputs,
            System.Collections.Generic.List<ALayouter<double>> outputs)
        {
            // With padT = padB = 10, inputs 30 and 50, one output and padY 5: count is 3, gaps 10,
            // content 80, so a content-sized height is 110 and dh is 0; at height 200, dh is 90.
            var contentHeight = inputs.Select(v => v.Get()).Sum();
            var count = inputs.Count + outputs.Count;
            var metaHeight = (count == 0) ? 0.0 : (count - 1) * _padY;

            if (Height.IsContent())
            {
                thisValue.Set(PadT + PadB + contentHeight + metaHeight);
            }

            // Leftover space is split evenly across outputs; it goes negative when the fixed
            // content overflows.
            var dh = thisValue.Get() - PadT - PadB - contentHeight - metaHeight;
            foreach (var output in outputs)
            {
                output.Set(dh / outputs.Count);
            }
        }

        protected override void CalcY(ALayouter<double> thisH, System.Collections.Generic.List<ALayouter<double>> childH,
            System.Collections.Generic.List<ALayouter<double>> childY)
        {
            var metaHeight = (childH.Count == 0) ? 0.0 : (childH.Count - 1) * (_padY);
            var contentHeight = childH.Select(v => v.Get()).Sum();
            var extraH = thisH.Get() - PadT - PadB - contentHeight - metaHeight;
            // y starts at the top inner edge, with the top as the negative side. For height 200,
            // PadT 10, children 30 and 50, padY 5 and top alignment: centers are -75 and -30.
            var y = -thisH.Get() / 2.0 + PadT;

            if (_alignment.IsBottom())
            {
                y += extraH;
            }
            else if (!_alignment.IsTop())
            {
                y += extraH / 2.0;
            }
            
            // childH and childY are indexed together, so they must have the same length and order.
            for (var i = 0; i < childY.Count; i++)
            {
                var ch = childH[i].Get();
                childY[i].Set(y + ch / 2.0);
                y += ch + _padY;
            }
        }
    }
}
