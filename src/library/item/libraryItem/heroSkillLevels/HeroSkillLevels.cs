/*
 * Holds one skill level: its level number and a list of float parameters in array order.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace library.item.libraryItem.heroSkillLevels
{
    public class HeroSkillLevels
    {
        public readonly int Level;
        public readonly List<float> Params;
        
        public HeroSkillLevels(JSONNode config)
        {
            Level = config["level"].AsInt;
            
            Params = new List<float>();
            
            JSONArray configParams = config["params"].AsArray;
            foreach (JSONNode value in configParams)
            {
                // Each element is taken with AsFloat and added unconditionally, so the list length
                // always equals the array length.
                float item = value.AsFloat;
                Params.Add(item);
            }
        }
    }
}
