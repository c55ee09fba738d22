/*
 * Builds a resource definition whose own data is a list of tag strings, one per element of the
 * "tags" array, in array order.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemResource : LibraryItem
    {
        public readonly List<string> Tags;
       		
        public LibraryItemResource(JSONNode config) : base(config)
        {
            Tags = new List<string>();
            
            JSONArray configTags = config["tags"].AsArray;
            foreach (JSONNode value in configTags)
            {
                // Value gives each element's text form, so a numeric tag is kept as its digits
                // rather than skipped.
                string item = value.Value;
                if (item != null)
                {
                    Tags.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Resource;
        }
    }
}
