/*
 * Reads an optional lower and upper bound on top of what the ReqAmount base reads from the same
 * config node, and reports itself as the Interval kind.
 */
using utils.SimpleJSON;

namespace library.requirements.sub.reqAmount {
    public class ReqAmountInterval : ReqAmount {
        public readonly int? Min;
        public readonly int? Max;
        
        public ReqAmountInterval(JSONNode config) : base(config) {
            // Each bound is assigned only when its key passes the null check; otherwise it keeps
            // its default null, so an absent bound differs from a bound of zero.
            if (config["min"] != null) {
                Min = config["min"].AsInt;
            }

            if (config["max"] != null) {
                Max = config["max"].AsInt;
            }
        }

        public override ReqAmountType GetReqAmountType() {
            return ReqAmountType.Interval;
        }
    }
}
