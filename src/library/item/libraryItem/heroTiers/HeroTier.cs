/*
 * Builds one hero tier from config: a list of upgrade costs, a requirements set, the skill id, the
 * tier level and an asset key. The costs follow the array order of "upgradeCost".
 */
using System.Collections.Generic;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem.heroTiers
{
    public class HeroTier
    {
        public readonly List<CostItem> UpgradeCost;
        public readonly Requirements Requirements;
        public readonly int SkillId, TierLevel;
        public readonly string AssetKey;
        
        public HeroTier(JSONNode config)
        {
            UpgradeCost = new List<CostItem>();
            
            JSONArray configUpgradeCost = config["upgradeCost"].AsArray;
            foreach (JSONNode value in configUpgradeCost)
            {
                CostItem item = new CostItem(value);
                if (item != null)
                {
                    UpgradeCost.Add(item);
                }
            }
            
            Requirements = new Requirements(config["requirements"]);
            // SkillId is a bare id; the tier does not hold the skill object itself.
            SkillId = config["skillId"].AsInt;
            TierLevel = config["tierLevel"].AsInt;
            AssetKey = config["assetKey"].Value;
        }
    }
}
