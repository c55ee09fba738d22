/*
 * A tutorial entry that carries an AfterMissionTrigger built from its "trigger" node; the base
 * class has already read its scenario id and actions.
 */
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class TutorialItemAfterMission : TutorialItem {
        public readonly AfterMissionTrigger Trigger;
        
        public TutorialItemAfterMission(JSONNode config) : base(config) {
            Trigger = new AfterMissionTrigger(config["trigger"]);
        }

        public override TutorialItemType GetTutorialItemType() {
            return TutorialItemType.AfterMission;
        }
    }
}
