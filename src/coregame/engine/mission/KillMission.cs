/*
 * Kill goal that counts offered type ids matching any of the configured targets, stopping once the
 * count from config is reached; MissionManager calls Offer and reads completion.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public class KillMission : MissionEntry
    {
        private readonly List<int> _targetTypeIds = new List<int>();

        public KillMission(JSONNode config) : base(config)
        {
            var targetTypeIds = config["targetTypeIds"].AsArray;
            foreach (JSONNode node in targetTypeIds)
            {
                _targetTypeIds.Add(node.AsInt);
            }

            Required = config["count"].AsInt;
        }

        public bool Offer(int typeId)
        {
            // Progress never passes Required, so with count 3 a fourth matching kill returns false
            // and changes nothing.
            if (_targetTypeIds.Contains(typeId) && Progress < Required)
            {
                Progress++;
                return true;
            }

            return false;
        }

        public override bool IsComplete() => Progress == Required;

        public override MissionType GetMissionType() => MissionType.Kill;
    }
}
