/*
 * Holds two ReqAmount conditions, a level and a count, and unlike the single-hero requirements it
 * has no typeId. Level is parsed before Count, so a bad level node throws first.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroLevelCount : RequirementsItem
    {
        public readonly ReqAmount Level, Count;
        
        public RequirementsItemHeroLevelCount(JSONNode config) : base(config)
        {
            Level = ReqAmount.FromJSON(config["level"]);
            Count = ReqAmount.FromJSON(config["count"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroLevelCount;
        }
    }
}
