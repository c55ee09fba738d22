/*
 * Holds the dialogues built from a JSON array and, for each game event, shows the texts of at most
 * one matching dialogue. Each public method passes ProcessTrigger a trigger type and a match test.
 * ProcessTrigger scans the dialogues in config order and takes the first one whose trigger has
 * that type and passes the test. It removes that dialogue and queues its texts through ctx.Then,
 * so each dialogue plays at most once.
 */
using System;
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.dialogue.trigger;
using utils.SimpleJSON;

namespace coregame.engine.dialogue {
  public class DialogueManager {
    private readonly List<Dialogue> _dialogues;

    public DialogueManager(JSONNode config) {
      _dialogues = new List<Dialogue>();
      foreach (var item in config.AsArray) {
        _dialogues.Add(new Dialogue(item));
      }
    }

    public void TriggerTileStep(int x, int y, Context ctx) {
      ProcessTrigger(TriggerType.OnTileStep, t => ((TriggerTileStep) t).X == x && ((TriggerTileStep) t).Y == y, ctx);
    }

    public void TriggerEnemyActivate(int id, int typeId, Context ctx) {
      ProcessTrigger(
          TriggerType.OnEnemyActivate,
          t => {
            var cast = (TriggerEnemyActivate) t;
            // A TargetId of -1 matches any enemy of the type. For example, a trigger with TypeId 3
            // and TargetId 5 fires for enemy 5 of type 3 but not for enemy 7.
            return cast.TypeId == typeId && (cast.TargetId == -1 || cast.TargetId == id);
          },
          ctx,
          id
      );
    }

    public void TriggerMissionStart(Context ctx) {
      ProcessTrigger(
          TriggerType.OnMissionStart,
          t => true,
          ctx
      );
    }

    public void TriggerMissionComplete(Context ctx) {
      ProcessTrigger(
          TriggerType.OnMissionComplete,
          t => true,
          ctx
      );
    }

    public void TriggerPlayerMoveNumber(Context ctx) {
      ProcessTrigger(
          TriggerType.OnPlayerMoveNumber,
          t => ((TriggerPlayerMoveNumber) t).StepNumber == ctx.MoveNumber,
          ctx
      );
    }

    public void TriggerItemCollected(int id, int typeId, Context ctx) {
      ProcessTrigger(
          TriggerType.OnItemCollected,
          t => {
            var cast = (TriggerItemCollected) t;
            return cast.TypeId == typeId && (cast.TargetId == -1 || cast.TargetId == id);
          },
          ctx
      );
    }

    private void ProcessTrigger(TriggerType triggerType, Func<Trigger, bool> checkFunc, Context ctx, int _ = -1) {
      for (var i = 0; i < _dialogues.Count; i++) {
        var dialogueTrigger = _dialogues[i].Trigger;
        // checkFunc runs only after the type matches, because && short-circuits, and that keeps
        // the casts in the public methods from throwing.
        if (dialogueTrigger.GetTriggerType() == triggerType && checkFunc(dialogueTrigger)) {
          var item = _dialogues[i];
          // Removing inside the index loop works only because the method returns right after. The
          // removal is what makes each dialogue fire once.
          _dialogues.Remove(item);
          foreach (var text in item.Texts) {
            ctx.Then(ctx.Renderer.ShowDialog(text.Text));
          }

          return;
        }
      }
    }
  }
}
