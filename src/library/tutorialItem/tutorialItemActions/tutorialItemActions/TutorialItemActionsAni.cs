/*
 * An action carrying integer x and y and an asset key string, on top of the base order, type and
 * sKey; it reports the Ani kind.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsAni : TutorialItemActions {
        public readonly int X;
        public readonly int Y;
        public readonly string AssetKey;
        
        public TutorialItemActionsAni(JSONNode config) : base(config) {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            AssetKey = config["assetKey"].Value;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Ani;
        }
    }
}
