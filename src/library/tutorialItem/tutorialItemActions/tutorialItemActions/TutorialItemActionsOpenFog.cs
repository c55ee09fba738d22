/*
 * A fog action holding an integer x, y and radius, all read with AsInt; the code does not check
 * that the radius is positive.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsOpenFog : TutorialItemActions {
        public readonly int X;
        public readonly int Y;
        public readonly int Radius;
        
        public TutorialItemActionsOpenFog(JSONNode config) : base(config) {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            Radius = config["radius"].AsInt;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.OpenFog;
        }
    }
}
