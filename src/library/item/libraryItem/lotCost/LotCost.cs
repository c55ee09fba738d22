/*
 * Holds a shop lot's cost as a type id and an integer amount read from config.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.lotCost
{
    public class LotCost
    {
        public readonly int TypeId;
        public readonly int Amount;
        
        public LotCost(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}
