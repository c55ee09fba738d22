/*
 * Turns a library requirement amount or a plain integer into a value object that can say whether a
 * given number fails it and give one representative number. Fixed values reject anything below the
 * amount; intervals reject values outside their optional bounds.
 */
using System;
using JetBrains.Annotations;
using library.requirements.sub;
using library.requirements.sub.reqAmount;

namespace state.reject
{
    public abstract class ReqValue
    {
        [Pure]
        public static ReqValue Of(ReqAmount amount)
        {
            switch (amount.GetReqAmountType())
            {
                case ReqAmountType.Fixed:
                    return new ReqValueFixed
                    {
                        Value = ((ReqAmountFixed) amount).Amount
                    };
                case ReqAmountType.Interval:
                    return new ReqValueInterval
                    {
                        Min = ((ReqAmountInterval) amount).Min,
                        Max = ((ReqAmountInterval) amount).Max
                    };
                default:
                    // Thrown for any amount type other than Fixed or Interval.
                    throw new ArgumentOutOfRangeException();
            }
        }

        [Pure]
        public static ReqValue Of(int value)
        {
            return new ReqValueFixed
            {
                Value = value
            };
        }

        public abstract bool IsRejected(int value);
        public abstract int GetSingleValue();
    }

    public class ReqValueFixed: ReqValue
    {
        public int Value;

        public override bool IsRejected(int value)
        {
            return value < Value;
        }

        public override int GetSingleValue()
        {
            return Value;
        }
    }

    public class ReqValueInterval: ReqValue
    {
        public int? Min;
        public int? Max;

        public override bool IsRejected(int value)
        {
            // A null bound is open: with Min 5 and no Max, 4 is rejected and 1000 passes.
            if (Min != null && value < Min)
                return true;
            return Max != null && value > Max;
        }

        public override int GetSingleValue()
        {
            // With no lower bound -1 is returned, so a negative result marks an interval without a
            // minimum.
            return Min ?? -1;
        }
    }
}
