/*
 * Holds one line of dialogue: its text, an asset key and a speaker, read from JSON. SimpleText
 * builds one from a bare string instead, leaving AssetKey null and using a SpeakerTriggerOwner
 * speaker.
 */
using coregame.engine.dialogue.speaker;
using utils.SimpleJSON;

namespace coregame.engine.dialogue {
  public class DialogueText {
    public readonly string AssetKey;

    public readonly Speaker Speaker;

    public readonly string Text;

    private DialogueText(string text) {
      Text = text;
      Speaker = new SpeakerTriggerOwner();
    }

    public DialogueText(JSONNode config) {
      Speaker = Speaker.FromJson(config["speaker"]);
      AssetKey = config["assetKey"].Value;
      Text = config["text"].Value;
    }

    public static DialogueText SimpleText(string text) {
      return new DialogueText(text);
    }
  }
}
