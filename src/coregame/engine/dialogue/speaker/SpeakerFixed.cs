/*
 * A speaker that carries only a target id, read from "targetId" with AsInt, and reports
 * SpeakerType.Fixed.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.speaker {
  public class SpeakerFixed : Speaker {
    public SpeakerFixed(JSONNode config) {
      TargetId = config["targetId"].AsInt;
    }

    public int TargetId { get; private set; }

    public override SpeakerType GetSpeakerType() {
      return SpeakerType.Fixed;
    }
  }
}
