/*
 * Builds a stage definition from an integer grid position, a list of parent ids, a list of unlock
 * costs, and two separate requirement sets read from "requirements" and "displayRequirements".
 * Each list follows its JSON array order.
 */
using System.Collections.Generic;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemStage : LibraryItem
    {
        public readonly int X, Y;
        /// <summary>
        /// Parents holds plain ids taken with AsInt, which are not resolved to stage objects here.
        /// </summary>
        public readonly List<int> Parents;
        public readonly List<CostItem> UnlockCost;
        public readonly Requirements Requirements, DisplayRequirements;
       		
        public LibraryItemStage(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            
            Parents = new List<int>();
            
            JSONArray configParents = config["parents"].AsArray;
            foreach (JSONNode value in configParents)
            {
                // Each parent id is added without a null check because AsInt yields a value type.
                int item = value.AsInt;
                Parents.Add(item);
            }
            
            UnlockCost = new List<CostItem>();
            
            JSONArray configUnlockCost = config["unlockCost"].AsArray;
            foreach (JSONNode value in configUnlockCost)
            {
                CostItem item = new CostItem(value);
                if (item != null)
                {
                    UnlockCost.Add(item);
                }
            }
            
            Requirements = new Requirements(config["requirements"]);
            // Both sets are parsed the same way but kept apart, so a stage can carry display
            // requirements that differ from Requirements.
            DisplayRequirements = new Requirements(config["displayRequirements"]);
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Stage;
        }
    }
}
