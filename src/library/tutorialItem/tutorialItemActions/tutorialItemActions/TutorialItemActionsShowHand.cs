/*
 * An action with an integer x and y read from "x" and "y"; it reports ShowHand and, like every
 * action, inherits order, type and sKey.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsShowHand : TutorialItemActions {
        public readonly int X;
        public readonly int Y;
        
        public TutorialItemActionsShowHand(JSONNode config) : base(config) {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.ShowHand;
        }
    }
}
