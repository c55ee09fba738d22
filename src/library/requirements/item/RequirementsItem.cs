/*
 * Maps a requirement node's "type" string to one of eleven requirement subclasses. Each subclass
 * stores the type string through the base constructor and then reads its own keys. Most subclasses
 * read a target type id plus one or more ReqAmount values.
 */
using System;
using library.requirements.item.requirementsItem;
using utils.SimpleJSON;

namespace library.requirements.item
{
    public abstract class RequirementsItem
    {
        public readonly string Type;

        public abstract RequirementsItemType GetRequirementsItemType();

        public RequirementsItem(JSONNode config)
        {
            Type = config["type"].Value;
        }
        
        public static RequirementsItem FromJSON(JSONNode config)
        {
            string val = config["type"].Value;
            
            // Matching is exact and case-sensitive: "heroLevel" builds a hero level requirement,
            // but "HeroLevel" or "herolevel" throws.
            switch (val)
            {
                case "resource": return new RequirementsItemResource(config);
                case "heroLevel": return new RequirementsItemHeroLevel(config);
                case "heroTier": return new RequirementsItemHeroTier(config);
                case "heroTierCount": return new RequirementsItemHeroTierCount(config);
                case "heroLevelCount": return new RequirementsItemHeroLevelCount(config);
                case "hero": return new RequirementsItemHero(config);
                case "collection": return new RequirementsItemCollection(config);
                case "refillable": return new RequirementsItemRefillable(config);
                case "mission": return new RequirementsItemMission(config);
                case "stage": return new RequirementsItemStage(config);
                case "quest": return new RequirementsItemQuest(config);
                
                // Unlike LibraryItem.FromJSON, this throws ArgumentOutOfRangeException and leaves
                // the node text out of the message.
                default: throw new ArgumentOutOfRangeException($"Unknown type: {val}");
            }
        }
    }
}
