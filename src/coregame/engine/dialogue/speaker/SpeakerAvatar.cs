/*
 * A speaker that carries only an asset key, read from the config's "assetKey" field, and reports
 * SpeakerType.Avatar.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.speaker {
  public class SpeakerAvatar : Speaker {
    public SpeakerAvatar(JSONNode config) {
      AssetKey = config["assetKey"].Value;
    }

    public string AssetKey { get; private set; }

    public override SpeakerType GetSpeakerType() {
      return SpeakerType.Avatar;
    }
  }
}
