/*
 * Defines the abstract tutorial entry and the factory that picks its subclass from the "type"
 * string. The base constructor reads the scenario id, keeps the raw type string, and parses the
 * "actions" array through TutorialItemActions.FromJSON. Because of this, every subclass has its
 * actions before its own constructor body runs. Subclasses report their kind through
 * GetTutorialItemType.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem;
using library.tutorialItem.tutorialItemActions;
using utils.SimpleJSON;

namespace library.tutorialItem {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public abstract class TutorialItem {
        public readonly int ScenarioId;
        public readonly string Type;
        public readonly List<TutorialItemActions> Actions;

        public abstract TutorialItemType GetTutorialItemType();


        public TutorialItem(JSONNode config) {
            ScenarioId = config["scenarioId"].AsInt;
            Type = config["type"].Value;
            
            Actions = new List<TutorialItemActions>();
            JSONArray actionsArrayJson = config["actions"].AsArray;
            foreach (JSONNode action in actionsArrayJson) {
                TutorialItemActions actionObj = TutorialItemActions.FromJSON(action);
                if (actionObj != null) {
                    Actions.Add(actionObj);
                }
            }
        }

        /// <summary>
        /// Only "afterMission", "firstRun" and "inMission" are accepted, matched case-sensitively.
        /// Any other value throws ArgumentOutOfRangeException carrying the type, so this method
        /// never returns null.
        /// </summary>
        public static TutorialItem FromJSON(JSONNode config) {
            string type = config["type"].Value;
            switch (type) {
                case "afterMission": return new TutorialItemAfterMission(config);
                case "firstRun": return new TutorialItemFirstRun(config);
                case "inMission": return new TutorialItemInMission(config);
                default: throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
