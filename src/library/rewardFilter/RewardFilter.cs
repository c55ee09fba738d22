/*
 * Reads a filter made of a list of integer type ids from "forTypeId" and a Requirements object
 * built from the "requirements" node.
 */
using System.Collections.Generic;
using library.requirements;
using utils.SimpleJSON;

namespace library.rewardFilter {
    public class RewardFilter {
        public readonly List<int> ForTypeId;
        public readonly Requirements Requirements;
        
        public RewardFilter(JSONNode config) {
            ForTypeId = new List<int>();
            // Ids are kept in array order, and duplicates are neither removed nor checked.
            JSONArray forTypeIdsArrayJson = config["forTypeId"].AsArray;
            foreach (JSONNode forTypeId in forTypeIdsArrayJson) {
                int forTypeIdValue = forTypeId.AsInt;
                ForTypeId.Add(forTypeIdValue);
            }

            Requirements = new Requirements(config["requirements"]);
        }
    }
}
