/*
 * Same shape as the enemy trigger but for collected items. It holds a type id and a target id that
 * falls back to -1, the wildcard, when targetId is not a number.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.trigger {
  public class TriggerItemCollected : Trigger {
    public TriggerItemCollected(JSONNode config) {
      TypeId = config["typeId"].AsInt;
      TargetId = config["targetId"].IsNumber ? config["targetId"].AsInt : -1;
    }

    public int TypeId { get; private set; }
    public int TargetId { get; private set; }

    public override TriggerType GetTriggerType() {
      return TriggerType.OnItemCollected;
    }
  }
}
