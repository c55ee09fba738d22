/*
 * Pans the field so that a requested point sits at screen center, clamped to the field's extent,
 * and applies zoom. SetCenter stores the requested point and derives the root offset from it.
 * SetZoom scales the zoom pane and runs SetCenter again so the clamp matches the new scale.
 */
using ui.resolution;
using ui.x;
using ui.x.raw;
using UnityEngine;

namespace coregame.renderer {
    public class FieldController {
        private readonly XObj _root;
        private readonly XObj _zoomPane;
        private readonly double _fieldW;
        private readonly double _fieldH;
        private double _zoom = 1.0;
        private readonly double _padX = Screen.width / Ui.Scale / 2;
        private readonly double _padY = Screen.height / Ui.Scale / 2 - 128;
        /// <summary>
        /// 144 / 2 is integer division: 72 + 12 = 84.
        /// </summary>
        private readonly double _shift = Conf.TileSize / 2 + 12;
        private readonly double _dy = 32;

        public FieldController(
            XObj root, 
            XObj zoomPane, 
            int fieldW, 
            int fieldH
        ) {
            _root = root;
            _zoomPane = zoomPane;
            _fieldW = fieldW * Conf.TileSize + 24;
            _fieldH = fieldH * Conf.TileSize + 24;
        }

        /// <summary>
        /// These hold the requested, unclamped center, so a later zoom re-clamps from it.
        /// </summary>
        public double X { get; private set; }
        public double Y { get; private set; }

        public void SetZoom(double value) {
            _zoom = value;
            _zoomPane.ScaleX.Set(value);
            _zoomPane.ScaleY.Set(value);
            SetCenter(X, Y);
        }

        public void SetCenter(double x, double y) {
            X = x;
            Y = y;

            var resX = _fieldW * _zoom;
            // When the zoomed field is narrower than the screen, it is centered instead of
            // clamped. Example: a 10-tile field is 1464 wide; with zoom 1 and _padX 640, x ranges
            // over 556..740, so x 300 becomes 556.
            var outX = resX < _padX * 2;
            var xMin = _padX / _zoom - _shift;
            var xMax = _fieldW - _shift - _padX / _zoom;

            double rx;
            if (outX) {
                rx = _fieldW / 2 - _shift;
            } else {
                rx = X;
                if (rx < xMin) rx = xMin;
                if (rx > xMax) rx = xMax;
            }

            var resY = _fieldH * _zoom;
            var outY = resY < _padY * 2;
            var yMin = _padY / _zoom - _shift;
            var yMax = _fieldH - _shift - _padY / _zoom;

            double ry;
            if (outY) {
                // _dy / _zoom is added in both branches, shifting the target by 32 units divided
                // by the zoom.
                ry = _fieldH / 2 - _shift + _dy / _zoom;
            }
            else {
                ry = Y;
                if (ry < yMin) ry = yMin;
                if (ry > yMax) ry = yMax;
                ry += _dy / _zoom;
            }

            _root.X.Set(-rx);
            _root.Y.Set(-ry);
        }
    }
}
