/*
 * After the base fields, reads an asset key and two integers, a generate duration and a capacity,
 * straight from config. No unit conversion or range check is applied to either value.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemRefillable : LibraryItem
    {
        public readonly string AssetKey;
        public readonly int GenerateDuration, Capacity;
       		
        public LibraryItemRefillable(JSONNode config) : base(config)
        {
            AssetKey = config["assetKey"].Value;
            GenerateDuration = config["generateDuration"].AsInt;
            Capacity = config["capacity"].AsInt;
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Refillable;
        }
    }
}
