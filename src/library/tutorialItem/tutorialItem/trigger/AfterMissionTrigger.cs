/*
 * Holds the single mission id, read as an integer from "missionId", that an after-mission tutorial
 * refers to.
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class AfterMissionTrigger {
        public readonly int MissionId;
        
        public AfterMissionTrigger(JSONNode config) {
            MissionId = config["missionId"].AsInt;
        }
    }
}
