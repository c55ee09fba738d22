/*
 * Picks the skill data subclass from the node's "type": "active" yields SkillDataActive and
 * "passive" yields SkillDataPassive. Each subclass stores the type string through the base
 * constructor.
 */
using System;
using library.item.libraryItem.skillData.skillData;
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData
{
    public abstract class SkillData
    {
        public readonly string Type;

        public abstract SkillDataType GetSkillDataType();

        public SkillData(JSONNode config)
        {
            Type = config["type"].Value;
        }
        
        public static SkillData FromJSON(JSONNode config)
        {
            string val = config["type"].Value;
            
            switch (val)
            {
                case "active": return new SkillDataActive(config);
                case "passive": return new SkillDataPassive(config);
                
                // Any other value throws ArgumentOutOfRangeException with that value in the
                // message.
                default: throw new ArgumentOutOfRangeException($"Unknown type: {val}");
            }
        }
    }
}
