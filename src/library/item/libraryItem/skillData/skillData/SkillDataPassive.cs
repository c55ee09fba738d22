/*
 * Holds a passive skill's data, which is just the bonus id it refers to, read after the base type
 * string.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData.skillData
{
    public class SkillDataPassive : SkillData
    {
        public readonly int BonusId;
        
        public SkillDataPassive(JSONNode config) : base(config)
        {
            BonusId = config["bonusId"].AsInt;
        }
        
        public override SkillDataType GetSkillDataType()
        {
            return SkillDataType.Passive;
        }
    }
}
