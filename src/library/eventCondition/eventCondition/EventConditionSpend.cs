/*
 * Condition for the spend event. It parses "type" case-insensitively into SpendType, where
 * Enum.Parse throws on an unknown name, and reads "typeId" as an int.
 */
using System;
using library.eventCondition.eventCondition.spend;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition {
    public class EventConditionSpend : EventCondition {
        public readonly SpendType Type;
        public readonly int TypeId;

		public EventConditionSpend( JSONNode config ) : base( config ) {
			Type = (SpendType) Enum.Parse(typeof(SpendType), config["type"], true);
            TypeId = config["typeId"].AsInt;
		}

		public override EventConditionEvent GetEventConditionEvent() {
			return EventConditionEvent.Spend;
		}
	}
}
