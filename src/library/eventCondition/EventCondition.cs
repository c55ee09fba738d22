/*
 * Base for event conditions read from JSON. FromJSON dispatches on the exact "event" string
 * (spend, earn, facebook, coregame or complete) and throws ArgumentOutOfRangeException otherwise.
 * The base constructor then parses that same string case-insensitively into EventConditionEvents,
 * where Enum.Parse throws if it names no member. Each subclass reports its kind through
 * GetEventConditionEvent.
 */
using System;
using library.eventCondition.eventCondition;
using utils.SimpleJSON;

namespace library.eventCondition {
    public abstract class EventCondition {

		public readonly EventConditionEvents EventConditionEvents;

		public abstract EventConditionEvent GetEventConditionEvent();

		public EventCondition( JSONNode config ) {
			EventConditionEvents = (EventConditionEvents) Enum.Parse(typeof(EventConditionEvents), config["event"], true);
		}

        public static EventCondition FromJSON(JSONNode config) {
            var type = config["event"].Value;

            switch (type)
            {
                case "spend":
                    return new EventConditionSpend(config);
                case "earn":
                    return new EventConditionEarn(config);
                case "facebook":
                    return new EventConditionFacebook(config);
                case "coregame":
                    return new EventConditionCoregame(config);
                case "complete":
                    return new EventConditionComplete(config);
                default:
                    throw new System.ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
