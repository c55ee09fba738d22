/*
 * A tutorial entry whose trigger subclass is chosen by InMissionTrigger.FromJSON from the
 * "trigger" node's own type, so an unknown trigger type throws from this constructor.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemInMission : TutorialItem {
        public readonly InMissionTrigger Trigger;
        
        public TutorialItemInMission(JSONNode config) : base(config) {
            Trigger = InMissionTrigger.FromJSON(config["trigger"]);
        }

        public override TutorialItemType GetTutorialItemType() {
            return TutorialItemType.InMission;
        }
    }
}
