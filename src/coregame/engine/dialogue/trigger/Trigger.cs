/*
 * Base for dialogue triggers. FromJson maps the config's "type" string to one of six subclasses,
 * each of which reads its own fields from the same node, and throws InvalidOperationException for
 * any other string. DialogueManager checks GetTriggerType before it casts a trigger to its
 * subclass.
 */
using System;
using utils.SimpleJSON;

namespace coregame.engine.dialogue.trigger {
  public abstract class Trigger {

    public static Trigger FromJson(JSONNode config) {
      var type = config["type"].Value;
      switch (type) {
        case "onTileStep":
          return new TriggerTileStep(config);
        case "onEnemyActivate":
          return new TriggerEnemyActivate(config);
        case "onMissionStart":
          return new TriggerMissionStart(config);
        case "onMissionComplete":
          return new TriggerMissionComplete(config);
        case "onPlayerMoveNumber":
          return new TriggerPlayerMoveNumber(config);
        case "onItemCollected":
          return new TriggerItemCollected(config);
      }

      throw new InvalidOperationException("Unknown trigger type: " + type);
    }

    public abstract TriggerType GetTriggerType();
  }
}
