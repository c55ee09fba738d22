/*
 * A zoom action holding a single Normal flag read with AsBool from "normal"; it reports the Zoom
 * kind and applies nothing itself.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsZoom : TutorialItemActions {
        public readonly bool Normal;
        
        public TutorialItemActionsZoom(JSONNode config) : base(config) {
            Normal = config["normal"].AsBool;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Zoom;
        }
    }
}
