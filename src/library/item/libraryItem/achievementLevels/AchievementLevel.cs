/*
 * Holds one achievement level: its level number, its progress value, and the Reward built from the
 * nested "reward" node.
 */
using library.reward;
using utils.SimpleJSON;

namespace library.item.libraryItem.achievementLevels
{
    public class AchievementLevel
    {
        public readonly int Level, Progress;
        public readonly Reward Reward;
        
        public AchievementLevel(JSONNode config)
        {
            Level = config["level"].AsInt;
            Progress = config["progress"].AsInt;
            Reward = new Reward(config["reward"]);
        }
    }
}
