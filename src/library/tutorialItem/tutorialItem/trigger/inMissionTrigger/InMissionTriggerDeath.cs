/*
 * A death trigger that adds an integer id from "id" to the base type and mission id, and reports
 * the Death kind.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class InMissionTriggerDeath : InMissionTrigger {
        public readonly int Id;

        public InMissionTriggerDeath(JSONNode config) : base(config) {
            Id = config["id"].AsInt;
        }

        public override InMissionTriggerType GetInMissionTriggerType() {
            return InMissionTriggerType.Death;
        }
    }
}
