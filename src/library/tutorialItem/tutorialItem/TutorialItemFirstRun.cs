/*
 * A tutorial entry with no fields of its own; everything comes from the base constructor, and it
 * reports the FirstRun kind.
 */
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem {
    public class TutorialItemFirstRun : TutorialItem {
        public TutorialItemFirstRun(JSONNode config) : base(config) {
            
        }

        public override TutorialItemType GetTutorialItemType() {
            return TutorialItemType.FirstRun;
        }
    }
}
