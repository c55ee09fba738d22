/*
 * An action with no fields of its own; unlike MoveCamera, it reads no coordinates, and it reports
 * the MoveCameraToHero kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsMoveCameraToHero : TutorialItemActions {
        public TutorialItemActionsMoveCameraToHero(JSONNode config) : base(config) {
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.MoveCameraToHero;
        }
    }
}
