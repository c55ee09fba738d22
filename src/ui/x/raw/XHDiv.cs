/*
 * Horizontal row layout: children sit side by side with a fixed gap, children whose widths are
 * outputs share the leftover width equally, and the row as a whole is aligned by its spare width.
 * Widths of input children are read, never set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.q.types;
using ui.scene;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
	public class XHDiv : XObj {
		private readonly double _padX;
		
		public XHDiv(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
			Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity,
			int z, Anchor alignment, double padX, string id)
			: base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id) {
			_padX = padX;
		}

		protected override void CalcWidth(ALayouter<double> thisValue, List<ALayouter<double>> inputs, List<ALayouter<double>> outputs) {
			// Example: input widths 50 and 30, three children, gap 10, width 200, no padding:
			// spacing 20, leftover 100; one output child gets 100, two would get 50 each.
			double childW = inputs.Select(v => v.Get()).Sum();
			int cnt = inputs.Count + outputs.Count;
			double spacing = cnt == 0 ? 0 : ((cnt - 1) * _padX);
			
			if (Width.IsContent()) {
				thisValue.Set(PadL + PadR + childW + spacing);
			}

			double extraW = thisValue.Get() - PadL - PadR - childW - spacing;
			// With no output children the loop does nothing, so there is no division by zero.
			foreach (ALayouter<double> o in outputs) {
				o.Set(extraW / outputs.Count);
			}
		}
		
		protected override void CalcX(ALayouter<double> thisW, List<ALayouter<double>> childW, List<ALayouter<double>> childX) {
			double spacing = childW.Count == 0 ? 0 : ((childW.Count - 1) * _padX);
			double extraW = thisW.Get() - PadL - PadR - childW.Select(v => v.Get()).Sum() - spacing;
			
			// Start at the inner left edge of a row centered on 0; right alignment shifts by all
			// spare width, centered alignment by half.
			double x = -thisW.Get() / 2 + PadL;
			if (_alignment.IsRight()) {
				x += extraW;
			} else if (!_alignment.IsLeft()) {
				x += extraW / 2.0;
			}
			
			for (int i = 0; i < childX.Count; i++) {
				double width = childW[i].Get();
				// Each child is placed by its center, then x moves past it and one gap.
				childX[i].Set(x + width / 2.0);
				x += width + _padX;
			}
		}
	}
}
