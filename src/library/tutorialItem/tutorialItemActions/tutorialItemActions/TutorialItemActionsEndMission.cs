/*
 * An action with no data beyond the base order, type and sKey; its only distinct behaviour is
 * reporting the EndMission kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsEndMission : TutorialItemActions {
        public TutorialItemActionsEndMission(JSONNode config) : base(config) {
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.EndMission;
        }
    }
}
