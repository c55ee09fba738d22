/*
 * Builds a quest definition from config: a required amount, a list of ranged rewards, a deleted
 * marker kept as an int, and event conditions produced by the EventCondition factory. Each list is
 * filled in array order from its config key.
 */
using System.Collections.Generic;
using library.eventCondition;
using library.rangedReward;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemQuest : LibraryItem
    {
        public readonly int RequiredAmount;
        public readonly List<RangedReward> Rewards;
        /// <summary>
        /// Deleted is stored as a plain int. The constructor parses a quest whatever this value is,
        /// so any filtering on it is left to whoever reads the field.
        /// </summary>
        public readonly int Deleted;
        public readonly List<EventCondition> Conditions;

        public LibraryItemQuest(JSONNode config) : base(config)
        {
            RequiredAmount = config["requiredAmount"].AsInt;
            
            Rewards = new List<RangedReward>();
            
            JSONArray configRewards = config["rewards"].AsArray;
            foreach (JSONNode value in configRewards)
            {
                RangedReward item = new RangedReward(value);
                if (item != null)
                {
                    Rewards.Add(item);
                }
            }

            Deleted = config["deleted"].AsInt;
            
            Conditions = new List<EventCondition>();
            
            JSONArray configConditions = config["conditions"].AsArray;
            foreach (JSONNode value in configConditions)
            {
                // Conditions use the factory, while rewards are built directly with the
                // RangedReward constructor.
                EventCondition item = EventCondition.FromJSON(value);
                if (item != null)
                {
                    Conditions.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Quest;
        }
    }
}
