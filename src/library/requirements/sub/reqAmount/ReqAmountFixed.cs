/*
 * Holds the single integer amount of a "fixed" ReqAmount, read from the node's "amount" key after
 * the base type string.
 */
using utils.SimpleJSON;

namespace library.requirements.sub.reqAmount
{
    public class ReqAmountFixed : ReqAmount
    {
        public readonly int Amount;
        
        public ReqAmountFixed(JSONNode config) : base(config)
        {
            Amount = config["amount"].AsInt;
        }
        
        public override ReqAmountType GetReqAmountType()
        {
            return ReqAmountType.Fixed;
        }
    }
}
