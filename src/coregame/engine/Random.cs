/*
 * Seeded pseudo-random generator whose state is a 56-slot table and two cursors, so equal seeds
 * replay equal sequences. The constructor fills and stirs the table. InternalSample advances the
 * cursors and writes each result back, and every public method draws through it.
 */
using System;

namespace coregame.engine {
    public sealed class Random {
        const int Mbig  = Int32.MaxValue;
        const int Mseed = 161803398;
        const int Mz    = 0;

        int        _inext;
        int        _inextp;
        readonly int[] _seedArray = new int[56];

        public Random(int seed) {
            // Math.Abs throws on Int32.MinValue, so that seed maps to Int32.MaxValue; a seed and
            // its negation give the same sequence.
            var mj = (seed == Int32.MinValue) ? Mbig : Math.Abs(seed);
            var mk = (Mseed - mj);

            _seedArray[55] = mk;

            int    ii;
            var mii = 1;
            // Fills slots 1..54 in strides of 21 modulo 55; slot 0 is never read.
            for (var ini = 1; ini < 55; ini++) {
                ii = (21 * ini) % 55;

                _seedArray[ii] = mii;
                mii = (mk - mii);
                if (mii < Mz) 
                    mii += Mbig;
                mk = _seedArray[ii];
            }

            var k = 0; 
            // Four stirring passes, k = 1..4.
            while (++k < 5) {
                for (var i = 1; i < 56; i++) {
                    _seedArray[i] -= _seedArray[1 + (i + 30) % 55];
                    if (_seedArray[i] < Mz) 
                        _seedArray[i] += Mbig;
                }
            }
            _inext  = 0;
            _inextp = 21;
        }

        double Sample() { return InternalSample() * 4.656612875245797E-10; }

        int InternalSample() {
            int retVal;
            var locINext  = _inext;
            var locINextp = _inextp;

            if (++locINext >= 56) 
                locINext = 1;
            if (++locINextp >= 56) 
                locINextp = 1;

            // Negative differences are raised by Int32.MaxValue, and the result is stored back so
            // each draw changes the table.
            retVal = _seedArray[locINext] - _seedArray[locINextp];

            if (retVal == Mbig) 
                retVal--;
            if (retVal < Mz) 
                retVal += Mbig;

            _seedArray[locINext] = retVal;
            _inext  = locINext;
            _inextp = locINextp;

            return retVal;
        }

        public int Next() { return InternalSample(); }

        double GetSampleForLargeRange() {
            var result = (double) InternalSample();
            // A second draw's parity sets the sign; the long divisor 4294967293 avoids int
            // overflow.
            var negative = (InternalSample() % 2 == 0);
            if (negative) {
                result = -result;
            }
            result += (Int32.MaxValue - 1);
            result /= 2 * (uint) Int32.MaxValue - 1;
            return result;
        }

        public int Next(int minValue, int maxValue) {
            if (minValue > maxValue) {
                throw new InvalidOperationException();
            }            
            long range = (long) maxValue - minValue;
            // Example: Next(-5, 5) has range 10, and Sample 0.5 gives 5 + -5 = 0. Wider ranges, up
            // to Int32.MinValue..Int32.MaxValue, are computed in long and use the large-range
            // path.
            if (range <= Int32.MaxValue) {
                return (int) (Sample() * range) + minValue;
            } else {
                return (int) ((long) (GetSampleForLargeRange() * range) + minValue);
            }
        }

        public int Next(int maxValue) {
            if (maxValue < 0) {
                throw new InvalidOperationException();
            }
            return (int) (Sample() * maxValue);
        }

        public double NextDouble()
        {
            return Sample();
        }

        public void NextBytes(byte[] buffer)
        {
            if (buffer == null) {
                throw new ArgumentNullException("buffer");
            }
            for (int i=0;i<buffer.Length;i++)
            {
                // Keeps each sample modulo 256.
                buffer[i] = (byte) (InternalSample()%(byte.MaxValue+1));
            }
        }
    }
}
