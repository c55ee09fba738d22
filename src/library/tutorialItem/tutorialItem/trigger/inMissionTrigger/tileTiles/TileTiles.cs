/*
 * One x, y coordinate pair, each value read with AsInt from the node's "x" and "y" keys.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger.tileTiles {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TileTiles {
        public readonly int X;
        public readonly int Y;
        
        public TileTiles(JSONNode config) {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    }
}
