/*
 * Grid layout with fixed-size cells: children fill rows of _nCols in order, each child is given
 * _childW by _childH, and a content-sized grid grows to fit the cells plus padding and gaps. Each
 * row is aligned horizontally on its own, while the rows as a block are aligned vertically.
 * Coordinates are centered on the grid, and each child is placed by its center.
 */
using System;
using System.Collections.Generic;
using ui.q.types;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw {
    public class XGrid : XObj {
        private readonly int _nCols;
        private readonly double _padX;
        private readonly double _padY;
        private readonly double _childW;
        private readonly double _childH;

        public XGrid(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB, Layout layout,
            Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity,
            int z, Anchor alignment, int nCols, double padX, double padY, double childW, double childH, string id)
        : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity,
            z, alignment, id){
            _nCols = nCols;
            _padX = padX;
            _padY = padY;
            _childW = childW;
            _childH = childH;
        }
        
        protected override void CalcWidth(ALayouter<double> thisValue, List<ALayouter<double>> inputs, List<ALayouter<double>> outputs) {
            // inputs and outputs together count the children; 5 children in 3 columns give 3
            // columns and two gaps.
            int colCount = Math.Min(inputs.Count + outputs.Count, _nCols);
            // With no children there are no gaps rather than a negative count.
            double padX = colCount == 0 ? 0 : ((colCount - 1) * _padX);
            if (Width.IsContent()) {
                thisValue.Set(PadL + PadR + colCount * _childW + padX);
            }
            
            foreach (ALayouter<double> o in outputs) {
                o.Set(_childW);
            }
        }
        
        protected override void CalcHeight(ALayouter<double> thisValue, List<ALayouter<double>> inputs, List<ALayouter<double>> outputs) {
            // Ceiling division: 5 children in 3 columns give (5 + 2) / 3 = 2 rows.
            int rowCount = (inputs.Count + outputs.Count + _nCols - 1) / _nCols;
            double padY = rowCount == 0 ? 0 : ((rowCount - 1) * _padY);
            if (Height.IsContent()) {
                thisValue.Set(PadT + PadB + rowCount * _childH + padY);
            }
            
            foreach (ALayouter<double> o in outputs) {
                o.Set(_childH);
            }
        }
        
        protected override void CalcX(ALayouter<double> thisW, List<ALayouter<double>> childW, List<ALayouter<double>> childX) {
            int rowCount = (childW.Count + _nCols - 1) / _nCols;
            for (int row = 0; row < rowCount; row++) {
                // The last row may be short: with 5 children and 3 columns, row 1 holds 2 and is
                // aligned by its own spare width.
                int colCount = Math.Min(_nCols, childW.Count - row * _nCols);
                double spacing = colCount == 0 ? 0 : ((colCount - 1) * _padX);
                double extraW = thisW.Get() - PadL - PadR - colCount * _childW - spacing;

                // Example: width 100, no padding, cells 20, gap 10, 3 per row: spare 20, centered
                // start -40, centers -30, 0 and 30.
                double x = -thisW.Get() / 2 + PadL;
                if (_alignment.IsRight()) {
                    x += extraW;
                } else if (!_alignment.IsLeft()) {
                    x += extraW / 2.0;
                }

                for (int col = 0; col < colCount; col++) {
                    // Row-major index: child k sits in row k / _nCols, column k % _nCols.
                    childX[row * _nCols + col].Set(x + _childW / 2.0);
                    x += _childW + _padX;
                }
            }
        }
        
        protected override void CalcY(ALayouter<double> thisH, List<ALayouter<double>> childH, List<ALayouter<double>> childY) {
            int rowCount = (childH.Count + _nCols - 1) / _nCols;
            double spacing = rowCount == 0 ? 0 : ((rowCount - 1) * _padY);
            double extraH = thisH.Get() - PadT - PadB - rowCount * _childH - spacing;

            double y = - thisH.Get() / 2 + PadT;
            // Bottom alignment puts all spare height before the first row, centered alignment
            // half.
            if (_alignment.IsBottom()) {
                y += extraH;
            } else if (!_alignment.IsTop()){
                y += extraH / 2.0;
            }
			
            for (int row = 0; row < rowCount; row++) {
                int colCount = Math.Min(_nCols, childH.Count - row * _nCols);
                for (int col = 0; col < colCount; col++) {
                    childY[row * _nCols + col].Set(y + _childH / 2.0);
                }
                // y advances once per row, so every cell in a row shares one center.
                y += _childH + _padY;
            }
        }
    }
}
