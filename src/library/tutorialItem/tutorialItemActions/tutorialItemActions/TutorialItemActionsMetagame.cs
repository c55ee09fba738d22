/*
 * A metagame action carrying three strings: an NPC asset key, a text key and a tag, each read as
 * the node's string value. It reports the Metagame kind, and none of the strings is validated
 * here.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemActionsMetagame : TutorialItemActions {
        public readonly string NpcAssetKey;
        public readonly string TextKey;
        public readonly string Tag;
        
        public TutorialItemActionsMetagame(JSONNode config) : base(config) {
            NpcAssetKey = config["npcAssetKey"].Value;
            TextKey = config["textKey"].Value;
            Tag = config["tag"].Value;
        }

        public override TutorialItemActionsType GetTutorialItemActionsType() {
            return TutorialItemActionsType.Metagame;
        }
    }
}
