/*
 * An action holding one integer skill id from "skillId" besides the base order, type and sKey; it
 * reports the UseSkill kind.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsUseSkill : TutorialItemActions {
        public readonly int SkillId;
        
        public TutorialItemActionsUseSkill(JSONNode config) : base(config) {
            SkillId = config["skillId"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.UseSkill;
        }
    }
}
