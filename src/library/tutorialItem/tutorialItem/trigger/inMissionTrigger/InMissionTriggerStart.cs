/*
 * A start trigger with nothing beyond the base type and mission id; it differs from the others
 * only by reporting Start.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class InMissionTriggerStart : InMissionTrigger {
        public InMissionTriggerStart(JSONNode config) : base(config) {
        }

        public override InMissionTriggerType GetInMissionTriggerType() {
            return InMissionTriggerType.Start;
        }
    }
}
