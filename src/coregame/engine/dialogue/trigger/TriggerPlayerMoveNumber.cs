/*
 * A trigger holding a step number from "stepNumber". DialogueManager fires it only when the
 * context's MoveNumber equals that value.
 */
using utils.SimpleJSON;

namespace coregame.engine.dialogue.trigger {
  public class TriggerPlayerMoveNumber : Trigger {
    public TriggerPlayerMoveNumber(JSONNode config) {
      StepNumber = config["stepNumber"].AsInt;
    }

    public int StepNumber { get; private set; }

    public override TriggerType GetTriggerType() {
      return TriggerType.OnPlayerMoveNumber;
    }
  }
}
