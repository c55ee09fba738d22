/*
 * Extension that reports whether an amount satisfies a library requirement amount, the exact
 * inverse of ReqValue.IsRejected on the same data: fixed needs at least the target, intervals need
 * the amount within bounds, with null bounds ignored.
 */
using System;
using JetBrains.Annotations;
using library.requirements.sub;
using library.requirements.sub.reqAmount;

namespace state.reject
{
    public static class ReqValueChecker
    {
        [Pure]
        public static bool Check(this ReqAmount value, int amount)
        {
            switch (value.GetReqAmountType())
            {
                case ReqAmountType.Fixed:
                    return ((ReqAmountFixed) value).Amount <= amount;
                case ReqAmountType.Interval:
                    var intervalData = (ReqAmountInterval) value;
                    return (intervalData.Min == null || amount >= intervalData.Min)
                           && (intervalData.Max == null || amount <= intervalData.Max);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

}
