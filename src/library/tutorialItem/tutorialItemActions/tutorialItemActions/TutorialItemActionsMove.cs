/*
 * A move action pairing an integer id with an integer x and y, all read with AsInt, alongside the
 * base order, type and sKey; it reports the Move kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsMove : TutorialItemActions {
        public readonly int Id;
        public readonly int X;
        public readonly int Y;
        
        public TutorialItemActionsMove(JSONNode config) : base(config) {
            Id = config["id"].AsInt;
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Move;
        }
    }
}
