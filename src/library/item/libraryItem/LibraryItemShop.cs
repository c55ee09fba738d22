/*
 * Builds a shop lot from an integer sort key, a single LotCost and a single ResultReward. The cost
 * and the result are each a type id with an amount, read from their own nested nodes, so a lot
 * holds exactly one of each rather than lists.
 */
using library.item.libraryItem.lotCost;
using library.item.libraryItem.resultReward;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemShop : LibraryItem
    {
        public readonly int Sort;
        public readonly LotCost LotCost;
        public readonly ResultReward ResultReward;
       		
        public LibraryItemShop(JSONNode config) : base(config)
        {
            Sort = config["sort"].AsInt;
            
            LotCost = new LotCost(config["lotCost"]);
            ResultReward = new ResultReward(config["resultReward"]);
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Shop;
        }
    }
}
