/*
 * Two amount kinds, Fixed (0) and Interval (1), for requirements.
 */
namespace library.requirements.sub
{
    public enum ReqAmountType
    {
        Fixed, Interval
    }
}
