/*
 * Builds one collection level from config: a requirements set, a list of bonus entries, a list of
 * costs, the level number and a grid position. Each value is read from its own key, and the two
 * lists keep array order.
 */
using System.Collections.Generic;
using library.item.libraryItem.collectionLevels.collectionLevelsBonusList;
using library.item.libraryItem.collectionLevels.pos;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem.collectionLevels
{
    public class CollectionLevel
    {
        public readonly Requirements Requirements;
        public readonly List<BonusItem> BonusList;
        public readonly List<CostItem> Cost;
        public readonly int Level;
        public readonly CollectionPosition Pos;
        
        public CollectionLevel(JSONNode config)
        {
            // Requirements is built first, so an unknown requirement type throws before any bonus
            // or cost is read.
            Requirements = new Requirements(config["requirements"]);
            
            BonusList = new List<BonusItem>();
            
            JSONArray configBonusList = config["bonusList"].AsArray;
            foreach (JSONNode value in configBonusList)
            {
                BonusItem item = new BonusItem(value);
                if (item != null)
                {
                    BonusList.Add(item);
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
            
            Level = config["level"].AsInt;
            // Pos is always constructed, and it reads x and y from the nested "pos" node.
            Pos = new CollectionPosition(config["pos"]);
        }
    }
}
