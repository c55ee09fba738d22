/*
 * An end trigger with nothing beyond the base type and mission id; it differs from the others only
 * by reporting End.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class InMissionTriggerEnd : InMissionTrigger {
        public InMissionTriggerEnd(JSONNode config) : base(config) {
        }

        public override InMissionTriggerType GetInMissionTriggerType() {
            return InMissionTriggerType.End;
        }
    }
}
