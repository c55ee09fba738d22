using System;
using UnityEngine;

namespace ui.q.helpers {
    public struct Mx {
        public static readonly Mx Identity = new Mx { _d = 1, _o = 1 };

        double _r, _a, _n;
        double _d, _o, _m;

        public static Mx Of(double x, double y, double scaleX, double scaleY, double angle) {
            double ra = angle * Math.PI / 180.0;
            double cosAngle = Math.Cos(ra), sinAngle = Math.Sin(ra);

            return new Mx {
                _r = -sinAngle * scaleY,
                _a = x,
                _n = y,
                _d = cosAngle * scaleX,
                _o = cosAngle * scaleY,
                _m = sinAngle * scaleX
            };
        }

        public Mx Mul(Mx a) {
            return new Mx {
                _r = a._d * _r + a._r * _o,
                _a = a._d * _a + a._r * _n + a._a,
                _n = a._m * _a + a._o * _n + a._n,
                _d = a._d * _d + a._r * _m,
                _o = a._m * _r + a._o * _o,
                _m = a._m * _d + a._o * _m,
            };
        }

        public Vector3 GetPos() => new Vector3((float) _a, (float) -_n, 0);

        public Vector3 GetScale() {
            double theScaleX = Math.Sqrt(_d * _d + _m * _m);
            double theScaleY = Math.Sqrt(_r * _r + _o * _o);
            return new Vector3((float) theScaleX, (float) theScaleY, 1f);
        }

        public double GetAngle() => -Math.Atan2(_m, _d) * 180.0 / Math.PI;

        public Vector2 Translate(Vector2 src) {
            return new Vector2((float) (src.x * _d + src.y * _r + _a), (float) (src.x * _m + src.y * _o + _n));
        }
    }
}
