/*
 * A dialogue action holding a text key, an NPC key, and a Left flag read with AsBool from "left";
 * the keys stay raw strings and are not looked up here.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsDialogue : TutorialItemActions {
        public readonly string TextKey;
        public readonly string NpcKey;
        public readonly bool Left;

        public TutorialItemActionsDialogue(JSONNode config) : base(config) {
            TextKey = config["textKey"].Value;
            NpcKey = config["npcKey"].Value;
            Left = config["left"].AsBool;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Dialogue;
        }
    }
}
