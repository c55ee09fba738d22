/*
 * Requires the collection with the given typeId to reach a level condition. The condition is a
 * ReqAmount that is fixed or interval, depending on the nested "level" node's own type.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemCollection : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Level;
        
        public RequirementsItemCollection(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Level = ReqAmount.FromJSON(config["level"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Collection;
        }
    }
}
