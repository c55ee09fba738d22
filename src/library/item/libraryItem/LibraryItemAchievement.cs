/*
 * Builds an achievement definition from config. After the base fields it parses the progress type
 * name into an enum. It then fills a list of levels and a list of event conditions, one entry per
 * element of the "levels" and "conditions" arrays, in array order.
 */
using System;
using System.Collections.Generic;
using library.eventCondition;
using library.item.libraryItem.achievement;
using library.item.libraryItem.achievementLevels;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemAchievement : LibraryItem
    {
        public readonly AchievementProgressType AchievementProgressType;
        public readonly List<AchievementLevel> Levels;
        public readonly List<EventCondition> Conditions;
        
        public LibraryItemAchievement(JSONNode config) : base(config)
        {
            // Parsing ignores case, so a value that differs from a member name only in letter case
            // still matches. A name that matches no member makes Enum.Parse throw
            // ArgumentException, and the item is never built.
            AchievementProgressType = (AchievementProgressType) Enum.Parse(typeof(AchievementProgressType), config["progressType"], true);
            
            Levels = new List<AchievementLevel>();
            
            JSONArray configLevels = config["levels"].AsArray;
            foreach (JSONNode value in configLevels)
            {
                AchievementLevel item = new AchievementLevel(value);
                if (item != null)
                {
                    Levels.Add(item);
                }
            }
            
            Conditions = new List<EventCondition>();
            
            JSONArray configConditions = config["conditions"].AsArray;
            foreach (JSONNode value in configConditions)
            {
                // Conditions go through the EventCondition.FromJSON factory, while levels are
                // built directly with the AchievementLevel constructor.
                EventCondition item = EventCondition.FromJSON(value);
                if (item != null)
                {
                    Conditions.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Achievement;
        }
    }
}
