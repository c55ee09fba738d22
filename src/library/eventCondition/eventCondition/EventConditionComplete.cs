/*
 * Condition for the complete event. It parses "type" case-insensitively into CompleteType, where
 * Enum.Parse throws on an unknown name, and reads "typeId" as an int.
 */
using System;
using library.eventCondition.eventCondition.complete;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition {
    public class EventConditionComplete : EventCondition {
        public readonly CompleteType Type;
        public readonly int TypeId;

        public EventConditionComplete( JSONNode config ) : base( config ) {
			Type = (CompleteType) Enum.Parse(typeof(CompleteType), config["type"], true);
            TypeId = config["typeId"].AsInt;
		}

		public override EventConditionEvent GetEventConditionEvent() {
			return EventConditionEvent.Complete;
		}
    }
}
