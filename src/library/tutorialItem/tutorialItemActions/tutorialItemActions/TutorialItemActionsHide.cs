/*
 * An action carrying one integer id from "id" on top of the base fields; it reports the Hide kind
 * and does not resolve the id.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsHide : TutorialItemActions {
        public readonly int Id;
        
        public TutorialItemActionsHide(JSONNode config) : base(config) {
            Id = config["id"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Hide;
        }
    }
}
