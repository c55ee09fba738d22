/*
 * Builds a mission definition from config. It reads map placement (float x and y plus a map id), a
 * stage id, and npc and icon asset keys. It then fills three lists (ranged rewards, goals and
 * attempt cost) and builds a requirements set from the nested "requirements" node. Each list keeps
 * its JSON array order, and each element is handed to its own type's constructor.
 */
using System.Collections.Generic;
using library.item.libraryItem.missionGoals;
using library.rangedReward;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemMission : LibraryItem
    {
        /// <summary>
        /// Mission coordinates are floats, while stage coordinates are read as ints.
        /// </summary>
        public readonly float X, Y;
        /// <summary>
        /// Repeatable is kept as an int, not a bool, so whatever number config holds is preserved
        /// as is.
        /// </summary>
        public readonly int Repeatable, MapId;
        public readonly string AssetKeyNpc, AssetKeyIcon;
        public readonly int StageId;
        public readonly List<RangedReward> Rewards;
        public readonly List<MissionGoal> Goals;
        public readonly List<CostItem> AttemptCost;
        public readonly Requirements Requirements;
        
        public LibraryItemMission(JSONNode config) : base(config)
        {
            X = config["x"].AsFloat;
            Y = config["y"].AsFloat;
            Repeatable = config["repeatable"].AsInt;
            MapId = config["mapId"].AsInt;
            AssetKeyNpc = config["assetKeyNpc"].Value;
            AssetKeyIcon = config["assetKeyIcon"].Value;
            StageId = config["stageId"].AsInt;
            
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
            
            Goals = new List<MissionGoal>();
            
            JSONArray configGoals = config["goals"].AsArray;
            foreach (JSONNode value in configGoals)
            {
                MissionGoal item = new MissionGoal(value);
                if (item != null)
                {
                    Goals.Add(item);
                }
            }
            
            AttemptCost = new List<CostItem>();
            
            JSONArray configAttemptCost = config["attemptCost"].AsArray;
            foreach (JSONNode value in configAttemptCost)
            {
                CostItem item = new CostItem(value);
                if (item != null)
                {
                    AttemptCost.Add(item);
                }
            }
            
            // Requirements parses its own "items" array; an unknown requirement type there throws,
            // and the mission is not built.
            Requirements = new Requirements(config["requirements"]);
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Mission;
        }
    }
}
