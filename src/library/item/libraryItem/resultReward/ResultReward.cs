/*
 * Holds a shop lot's result as a type id and an integer amount read from its nested node.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.resultReward
{
    public class ResultReward
    {
        public readonly int TypeId;
        public readonly int Amount;
        
        public ResultReward(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}
