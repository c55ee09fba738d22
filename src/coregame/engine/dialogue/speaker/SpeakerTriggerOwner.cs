/*
 * A speaker with no data. The JSON constructor ignores its config, so both constructors build the
 * same object.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.speaker {
  public class SpeakerTriggerOwner : Speaker {
    public SpeakerTriggerOwner(JSONNode _) {}
    public SpeakerTriggerOwner() {}

    public override SpeakerType GetSpeakerType() {
      return SpeakerType.TriggerOwner;
    }
  }
}
