/*
 * Pairs a bonus id with a float value for one entry of a collection level's bonus list.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.collectionLevels.collectionLevelsBonusList
{
    public class BonusItem
    {
        public readonly int BonusId;
        public readonly float Value;
        
        public BonusItem(JSONNode config)
        {
            BonusId = config["bonusId"].AsInt;
            Value = config["value"].AsFloat;
        }
    }
}
