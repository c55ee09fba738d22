/*
 * Holds an active skill's consumable id and its action. The action is parsed case-insensitively
 * from the "action" name into ActiveAction, and a name that matches no member makes Enum.Parse
 * throw.
 */
using System;
using library.item.libraryItem.skillData.skillData.active;
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData.skillData
{
    public class SkillDataActive : SkillData
    {
        public readonly int ConsumableId;
        public readonly ActiveAction Action;
        
        public SkillDataActive(JSONNode config) : base(config)
        {
            ConsumableId = config["consumableId"].AsInt;
            Action = (ActiveAction) Enum.Parse(typeof(ActiveAction), config["action"], true);
        }
        
        public override SkillDataType GetSkillDataType()
        {
            return SkillDataType.Active;
        }
    }
}
