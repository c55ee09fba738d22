/*
 * Holds a tier condition and a count condition as two ReqAmount values, with no typeId. The tier
 * node is parsed first, so its failure surfaces before the count's.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroTierCount : RequirementsItem
    {
        public readonly ReqAmount Tier, Count;
        
        public RequirementsItemHeroTierCount(JSONNode config) : base(config)
        {
            Tier = ReqAmount.FromJSON(config["tier"]);
            Count = ReqAmount.FromJSON(config["count"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroTierCount;
        }
    }
}
