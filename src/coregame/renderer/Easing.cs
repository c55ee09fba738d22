/*
 * Named curves that map progress to an eased fraction.
 */
using System;

namespace coregame.renderer {
    public class Easing {
        private readonly Func<double, double> _mapper;

        private Easing(Func<double, double> mapper) { _mapper = mapper; }

        public double Map(double input) { return _mapper(input); }

        public static readonly Easing Linear = new Easing(val=>val);
        /// <summary>
        /// Example: 0.2→0.2, 0.4→0.1, 0.75→0.25, 1→0; a move using it shakes twice and returns to
        /// its start.
        /// </summary>
        public static readonly Easing InvalidMove = new Easing(val => {
            val = (val>0.5) ? (1-val) : val;
            return (val>0.25) ? (0.5-val) : val;
        });
        public static readonly Easing Squared = new Easing(val => val*val);
    }
}
