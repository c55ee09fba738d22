/*
 * Requires the resource with the given typeId to meet an amount condition. The condition is held
 * as a ReqAmount parsed from the nested "amount" node, either fixed or interval.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemResource : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Amount;
        
        public RequirementsItemResource(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = ReqAmount.FromJSON(config["amount"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Resource;
        }
    }
}
