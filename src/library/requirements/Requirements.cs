/*
 * Collects requirement entries from the node's "items" array, in array order. Each entry is built
 * by RequirementsItem.FromJSON, which uses the entry's "type" to choose the subclass.
 */
using System.Collections.Generic;
using library.requirements.item;
using utils.SimpleJSON;

namespace library.requirements
{
    public class Requirements
    {
        public readonly List<RequirementsItem> Items;
        
        public Requirements(JSONNode config)
        {
            Items = new List<RequirementsItem>();
            
            JSONArray configItems = config["items"].AsArray;
            foreach (JSONNode value in configItems)
            {
                // An unknown type throws inside the factory, so one bad entry fails the whole set.
                RequirementsItem item = RequirementsItem.FromJSON(value);
                if (item != null)
                {
                    Items.Add(item);
                }
            }
        }
    }
}
