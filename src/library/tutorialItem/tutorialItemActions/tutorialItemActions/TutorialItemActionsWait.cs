/*
 * A wait action holding one integer, Ms, read from "ms" alongside the base fields; it reports the
 * Wait kind and does no timing itself.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsWait : TutorialItemActions {
        public readonly int Ms;
        
        public TutorialItemActionsWait(JSONNode config) : base(config) {
            Ms = config["ms"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Wait;
        }
    }
}
