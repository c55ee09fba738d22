/*
 * Requires the hero with the given typeId to meet a tier condition. The condition is held as a
 * ReqAmount parsed from the nested "tier" node, either fixed or interval.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroTier : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Tier;
        
        public RequirementsItemHeroTier(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Tier = ReqAmount.FromJSON(config["tier"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroTier;
        }
    }
}
