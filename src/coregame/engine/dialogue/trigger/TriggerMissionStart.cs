/*
 * A trigger with no fields for mission start; its config node is ignored.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.trigger {
  public class TriggerMissionStart : Trigger {
    public TriggerMissionStart(JSONNode _) {}

    public override TriggerType GetTriggerType() {
      return TriggerType.OnMissionStart;
    }
  }
}
