/*
 * Represents a 2D affine transform as the top two rows of a 3x3 matrix, with _m02 and _m12 holding
 * the translation. Of builds a rotation and scale plus an offset, Mul composes two transforms, and
 * the getters read position, scale and angle back as Unity vectors.
 */
using System;
using UnityEngine;

namespace ui.q.helpers {
    public struct Mx {
        /// <summary>
        /// Only the diagonal is set; every other field defaults to 0.
        /// </summary>
        public static readonly Mx Identity = new Mx { _m00 = 1, _m11 = 1 };

        double _m01, _m02, _m12;
        double _m00, _m11, _m10;

        public static Mx Of(double x, double y, double scaleX, double scaleY, double angle) {
            double radians = angle * Math.PI / 180.0;
            double cosAngle = Math.Cos(radians), sinAngle = Math.Sin(radians);

            return new Mx {
                _m01 = -sinAngle * scaleY,
                _m02 = x,
                _m12 = y,
                _m00 = cosAngle * scaleX,
                _m11 = cosAngle * scaleY,
                _m10 = sinAngle * scaleX
            };
        }

        /// <summary>
        /// Returns a times this matrix, so this transform applies first and a second. For example,
        /// Identity.Mul(a) equals a.
        /// </summary>
        public Mx Mul(Mx a) {
            return new Mx {
                _m01 = a._m00 * _m01 + a._m01 * _m11,
                _m02 = a._m00 * _m02 + a._m01 * _m12 + a._m02,
                _m12 = a._m10 * _m02 + a._m11 * _m12 + a._m12,
                _m00 = a._m00 * _m00 + a._m01 * _m10,
                _m11 = a._m10 * _m01 + a._m11 * _m11,
                _m10 = a._m10 * _m00 + a._m11 * _m10,
            };
        }

        /// <summary>
        /// Y is negated here and in GetAngle, flipping the y axis for Unity; Translate applies the
        /// transform without that flip.
        /// </summary>
        public Vector3 GetPos() => new Vector3((float) _m02, (float) -_m12, 0);

        public Vector3 GetScale() {
            double theScaleX = Math.Sqrt(_m00 * _m00 + _m10 * _m10);
            double theScaleY = Math.Sqrt(_m01 * _m01 + _m11 * _m11);
            return new Vector3((float) theScaleX, (float) theScaleY, 1f);
        }

        public double GetAngle() => -Math.Atan2(_m10, _m00) * 180.0 / Math.PI;

        /// <summary>
        /// Example: Of(10, 20, 2, 2, 90) gives roughly _m00 0, _m01 -2, _m10 2 and _m11 0. So
        /// Translate((1, 0)) gives about (10, 22), GetScale gives (2, 2) and GetAngle gives -90.
        /// </summary>
        public Vector2 Translate(Vector2 src) {
            return new Vector2((float) (src.x * _m00 + src.y * _m01 + _m02), (float) (src.x * _m10 + src.y * _m11 + _m12));
        }
    }
}
