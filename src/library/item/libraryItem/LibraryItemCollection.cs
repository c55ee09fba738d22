/*
 * Builds a collection definition whose only own data is its list of levels. Each level is built by
 * CollectionLevel from one element of the "levels" array.
 */
using System.Collections.Generic;
using library.item.libraryItem.collectionLevels;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemCollection : LibraryItem
    {
        public readonly List<CollectionLevel> Levels;
        
        public LibraryItemCollection(JSONNode config) : base(config)
        {
            Levels = new List<CollectionLevel>();
            
            JSONArray configLevels = config["levels"].AsArray;
            // Levels keep the array's order; nothing here sorts them by their level number.
            foreach (JSONNode value in configLevels)
            {
                CollectionLevel item = new CollectionLevel(value);
                if (item != null)
                {
                    Levels.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Collection;
        }
    }
}
