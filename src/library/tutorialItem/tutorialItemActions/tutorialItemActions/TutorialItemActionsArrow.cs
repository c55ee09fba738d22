/*
 * An action with no fields of its own beyond the order, type and sKey from the base; it only
 * reports the Arrow kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsArrow : TutorialItemActions {
        
        public TutorialItemActionsArrow(JSONNode config) : base(config) {
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Arrow;
        }
    }
}
