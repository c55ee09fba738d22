/*
 * A trigger holding tile coordinates from "x" and "y". It fires only when the reported step has
 * exactly that X and Y.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.trigger {
  public class TriggerTileStep : Trigger {
    public TriggerTileStep(JSONNode config) {
      X = config["x"].AsInt;
      Y = config["y"].AsInt;
    }

    public int X { get; private set; }
    public int Y { get; private set; }

    public override TriggerType GetTriggerType() {
      return TriggerType.OnTileStep;
    }
  }
}
