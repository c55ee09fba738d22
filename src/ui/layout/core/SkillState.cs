/*
 * Holds a UI-side copy of one engine skill: its asset key, type and id, plus an observable Amount.
 * Amount starts from the skill's count, the footer adds purchases to it, and the footer's badge is
 * bound to it.
 */
using coregame.engine.skill;
using ui.x.prop;

namespace ui.layout.core {
    public class SkillState {
        public readonly SkillType Type;
        public readonly string AssetKey;
        public readonly int SkillTypeId;
        public readonly AVar<int> Amount = new AVar<int>(0);
        
        public SkillState(Skill skill) {
            AssetKey = skill.GetAssetKey();
            Type = skill.GetSkillType();
            SkillTypeId = skill.SkillId;
            Amount.Set(skill.Amount);
        }
    }
}
