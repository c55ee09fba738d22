/*
 * Base for dialogue speakers. FromJson picks the subclass from the config's "type" string
 * ("avatar", "fixed" or "triggerOwner") and throws InvalidOperationException for any other value.
 */
using System;
using utils.SimpleJSON;

namespace coregame.engine.dialogue.speaker {
  public abstract class Speaker {
    public static Speaker FromJson(JSONNode config) {
      var type = config["type"].Value;
      switch (type) {
        case "avatar":
          return new SpeakerAvatar(config);
        case "fixed":
          return new SpeakerFixed(config);
        case "triggerOwner":
          return new SpeakerTriggerOwner(config);
      }

      throw new InvalidOperationException("Unknown speaker type: " + type);
    }

    public abstract SpeakerType GetSpeakerType();
  }
}
