/*
 * An action with no fields of its own beyond the base order, type and sKey; it only reports the
 * Immortal kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsImmortal : TutorialItemActions {
        
        public TutorialItemActionsImmortal(JSONNode config) : base(config) {
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Immortal;
        }
    }
}
