/*
 * Holds an integer x, y position read from a collection level's nested "pos" node.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.collectionLevels.pos
{
    public class CollectionPosition
    {
        public readonly int X;
        public readonly int Y;
        
        public CollectionPosition(JSONNode config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    }
}
