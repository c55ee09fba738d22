/*
 * An action with no data of its own beyond the base order, type and sKey; it only reports the
 * HideHand kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsHideHand : TutorialItemActions {
        public TutorialItemActionsHideHand(JSONNode config) : base(config) {
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.HideHand;
        }
    }
}
