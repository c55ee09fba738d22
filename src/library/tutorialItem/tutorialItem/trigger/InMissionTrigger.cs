/*
 * Abstract in-mission trigger holding the raw type string and a mission id. Its factory maps
 * "start", "end", "tile" and "death" to subclasses, matched exactly, and throws
 * ArgumentOutOfRangeException for anything else. The base constructor runs first, so every
 * subclass has Type and MissionId set before it reads its own keys.
 */
using System;
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger.inMissionTrigger;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public abstract class InMissionTrigger {
        public readonly string Type;
        public readonly int MissionId;

        public abstract InMissionTriggerType GetInMissionTriggerType();

        public InMissionTrigger(JSONNode config) {
            Type = config["type"].Value;
            MissionId = config["missionId"].AsInt;
        }

        public static InMissionTrigger FromJSON(JSONNode config) {
            string type = config["type"].Value;
            switch (type) {
                case "start": return new InMissionTriggerStart(config);
                case "end": return new InMissionTriggerEnd(config);
                case "tile": return new InMissionTriggerTile(config);
                case "death": return new InMissionTriggerDeath(config);
                default: throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
