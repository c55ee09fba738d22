/*
 * Estimates frames per second from a ring buffer of the last 180 Tick timestamps. The count of
 * intervals between the oldest and newest stamps is divided by the time they span, and the result
 * is published through Fps.
 */
using ui.x.prop;
using UnityEngine;

namespace ui.q.utils
{
    public class FpsMeter
    {
        public AVar<int> Fps = new AVar<int>(0);

        private bool _init;
        /// <summary>
        /// A circular buffer. _newest is the slot just written, and _oldest is the earliest slot
        /// still in the window.
        /// </summary>
        private double[] _times = new double[180];
        private int _newest;
        private int _oldest;

        public void Tick()
        {

            // The first call only records a starting timestamp, because a rate needs at least two
            // samples.
            if (!_init)
            {
                _times[_newest] = Time.time;
                _init = true;
                return;
            }
            
            _newest++;
            if (_newest == _times.Length)
            {
                _newest = 0;
            }
            _times[_newest] = Time.time;
            // Once the buffer wraps and _newest lands on _oldest, the oldest stamp has just been
            // overwritten, so the window start moves forward one slot.
            if (_oldest == _newest)
            {
                _oldest++;
                if (_oldest == _times.Length)
                {
                    _oldest = 0;
                }
            }

            // This counts intervals, not stamps. With newest 2 and oldest 0 the count is 2. Once
            // the buffer is full, for example newest 0 and oldest 1, the count is 0+180-1 = 179.
            var count = _newest > _oldest ? _newest - _oldest : _newest + _times.Length - _oldest;
            var duration = _times[_newest] - _times[_oldest];
            // If two ticks share the same Time.time, the duration is 0 and Fps keeps its previous
            // value instead of dividing by zero.
            if (duration > 0)
            {
                Fps.Set((int) (count / duration));
            }
        }
    }
}
