/*
 * Requires the hero with the given typeId to meet both a level condition and a tier condition.
 * Each is parsed as its own ReqAmount, and a bad type in either nested node throws.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHero : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Level, Tier;
        
        public RequirementsItemHero(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Level = ReqAmount.FromJSON(config["level"]);
            Tier = ReqAmount.FromJSON(config["tier"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Hero;
        }
    }
}
