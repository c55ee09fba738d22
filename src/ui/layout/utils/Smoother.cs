/*
 * Eases an int target toward a source prop over 2.5 seconds. The constructor sets the target to
 * the source value once, records each real change as a new from/to segment with an end time, and
 * on every Ticker tick writes the interpolated value, skipping writes when the value did not
 * change.
 */
using System;
using ui.scene;
using ui.x.prop;
using UnityEngine;

namespace ui.layout.utils
{
    public class Smoother
    {
        public Smoother(Prop<int> source, AVar<int> target)
        {
            target.Set(source.Get());
            var fromValue = source.Get();
            var toValue = source.Get();
            var currentValue = source.Get();
            var targetTime = 0d;
            double duration = 2.5f;
            source.OnChange((oldV, newV) =>
            {
                if (oldV != newV)
                {
                    // Starting from currentValue rather than oldV lets a change during an
                    // animation continue from the value already shown.
                    fromValue = currentValue;
                    toValue = newV;
                    targetTime = Time.time + duration;
                }
            });
            Ticker.OnTick += () =>
            {
                var time = Time.time;
                // Past the end time the target snaps exactly to toValue once; targetTime starts at
                // 0, so ticks before any change take this branch.
                if (time > targetTime)
                {
                    if (currentValue != toValue)
                    {
                        target.Set(toValue);
                        currentValue = toValue;
                    }
                }
                else
                {
                    // v is the fifth power of the remaining fraction, 1 at the start and 0 at the
                    // end, so most of the movement comes early; from 0 to 100 with 1.25 s left, v
                    // is 0.03125, the cast gives 3 and newValue is 97.
                    var v = Math.Pow((targetTime - time) / duration, 5);
                    var newValue = toValue - (int) ((toValue - fromValue) * v);
                    if (newValue != currentValue)
                    {
                        target.Set(newValue);
                        currentValue = newValue;
                    }
                }
            };
        }
    }
}
