/*
 * Collection goal for a single configured type id: each matching offer adds one to Progress until
 * it equals the configured count, and Offer reports whether anything changed.
 */
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public class TakeMission : MissionEntry
    {
        private readonly int _targetTypeId;

        public TakeMission(JSONNode config) : base(config)
        {
            _targetTypeId = config["targetTypeId"].AsInt;
            Required = config["count"].AsInt;
        }

        public bool Offer(int typeId)
        {
            if (typeId == _targetTypeId && Progress < Required)
            {
                Progress++;
                return true;
            }

            return false;
        }

        public override bool IsComplete() => Progress == Required;

        public override MissionType GetMissionType() => MissionType.Take;
    }
}
