/*
 * A camera action with an integer x and y position and no id, which sets it apart from Move; it
 * reports the MoveCamera kind.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsMoveCamera : TutorialItemActions {
        public readonly int X;
        public readonly int Y;
        public TutorialItemActionsMoveCamera(JSONNode config) : base(config) {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.MoveCamera;
        }
    }
}
