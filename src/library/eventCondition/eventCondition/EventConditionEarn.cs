/*
 * Condition for the earn event. It parses "type" case-insensitively into EarnType, where
 * Enum.Parse throws on an unknown name, and reads "typeId" as an int.
 */
using System;
using library.eventCondition.eventCondition.earn;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition {
    public class EventConditionEarn : EventCondition {
        public readonly EarnType Type;
        public readonly int TypeId;

		public EventConditionEarn( JSONNode config ) : base( config ) {
			Type = (EarnType) Enum.Parse(typeof(EarnType), config["type"], true);
            TypeId = config["typeId"].AsInt;
		}

		public override EventConditionEvent GetEventConditionEvent() {
			return EventConditionEvent.Earn;
		}
	}
}
