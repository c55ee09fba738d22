/*
 * An action with no data of its own beyond the base fields; it only reports the ShowSwipe kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsShowSwipe : TutorialItemActions {
        public TutorialItemActionsShowSwipe(JSONNode config) : base(config) {
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.ShowSwipe;
        }
    }
}
