/*
 * Condition for the coregame event. It parses "type" case-insensitively into CoregameType, where
 * Enum.Parse throws on an unknown name, and reads "typeId" as an int.
 */
using System;
using library.eventCondition.eventCondition.coregame;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition {
    public class EventConditionCoregame : EventCondition {
        public readonly CoregameType Type;
        public readonly int TypeId;

		public EventConditionCoregame( JSONNode config ) : base( config ) {
			Type = (CoregameType) Enum.Parse(typeof(CoregameType), config["type"], true);
            TypeId = config["typeId"].AsInt;
		}

		public override EventConditionEvent GetEventConditionEvent() {
			return EventConditionEvent.Coregame;
		}
	}
}
