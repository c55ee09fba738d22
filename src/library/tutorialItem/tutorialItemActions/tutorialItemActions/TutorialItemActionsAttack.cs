/*
 * An action naming two ids, attackerId and targetId, read as integers. The ids are not resolved to
 * any objects here, so resolving them is up to whatever consumes the action.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsAttack : TutorialItemActions {
        public readonly int AttackerId;
        public readonly int TargetId;
        public TutorialItemActionsAttack(JSONNode config) : base(config) {
            AttackerId = config["attackerId"].AsInt;
            TargetId = config["targetId"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Attack;
        }
    }
}
