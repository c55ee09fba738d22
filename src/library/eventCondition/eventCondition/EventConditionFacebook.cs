/*
 * Condition for the facebook event. It parses only "type", case-insensitively, into FacebookType,
 * and Enum.Parse throws on an unknown name.
 */
using System;
using library.eventCondition.eventCondition.facebook;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition {
    public class EventConditionFacebook : EventCondition {
        public readonly FacebookType Type;

		public EventConditionFacebook( JSONNode config ) : base( config ) {
			Type = (FacebookType) Enum.Parse(typeof(FacebookType), config["type"], true);
		}

		public override EventConditionEvent GetEventConditionEvent() {
			return EventConditionEvent.Facebook;
		}
	}
}
