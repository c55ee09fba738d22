/*
 * Builds a hero definition from config by filling four lists in order: levels, cost, tiers and
 * tags. An integer sort key is read between the tier list and the tag list. Each list element is
 * built from one array element in array order, and the nested types parse their own keys.
 */
using System.Collections.Generic;
using library.item.libraryItem.heroLevels;
using library.item.libraryItem.heroTiers;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemHero : LibraryItem
    {
        public readonly List<HeroLevel> Levels;
        /// <summary>
        /// Cost uses the same CostItem type as mission attempt costs, stage unlock costs and tier
        /// upgrade costs.
        /// </summary>
        public readonly List<CostItem> Cost;
        public readonly List<HeroTier> Tiers;
        public readonly int Sorting;
        public readonly List<string> Tag;
        
        public LibraryItemHero(JSONNode config) : base(config)
        {
            Levels = new List<HeroLevel>();
            
            JSONArray configLevels = config["levels"].AsArray;
            foreach (JSONNode value in configLevels)
            {
                HeroLevel item = new HeroLevel(value);
                if (item != null)
                {
                    Levels.Add(item);
                }
            }
            
            Cost = new List<CostItem>();
            
            JSONArray configCost = config["cost"].AsArray;
            foreach (JSONNode value in configCost)
            {
                CostItem item = new CostItem(value);
                if (item != null)
                {
                    Cost.Add(item);
                }
            }
            
            Tiers = new List<HeroTier>();

            JSONArray configTiers = config["tiers"].AsArray;
            foreach (JSONNode value in configTiers)
            {
                HeroTier item = new HeroTier(value);
                if (item != null)
                {
                    Tiers.Add(item);
                }
            }
            
            Sorting = config["sorting"].AsInt;

            Tag = new List<string>();
            
            JSONArray configTag = config["tag"].AsArray;
            // Tags are taken as raw strings through Value, so a number in the array is stored as
            // its text form.
            foreach (JSONNode value in configTag)
            {
                string item = value.Value;
                if (item != null)
                {
                    Tag.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Hero;
        }
    }
}
