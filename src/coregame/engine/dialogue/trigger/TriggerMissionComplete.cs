/*
 * A trigger with no fields for mission completion; its config node is ignored.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.trigger {
  public class TriggerMissionComplete : Trigger {
    public TriggerMissionComplete(JSONNode _) {}

    public override TriggerType GetTriggerType() {
      return TriggerType.OnMissionComplete;
    }
  }
}
