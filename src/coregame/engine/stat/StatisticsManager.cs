/*
 * Collects session statistics (achievements, free-form strings, skill usage and purchases, killed
 * monsters and mission progress) and flattens them into one JSON string through GetJson.
 * Achievement counters and strings become top-level keys of the same object that holds the fixed
 * arrays skill_usage, buy_skills, monsters and mission_goals.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace coregame.engine.stat
{
    public class StatisticsManager
    {
        /// <summary>
        /// Counter per achievement key; both AddAchivement and AddMany create a missing key at the
        /// amount given.
        /// </summary>
        private readonly Dictionary<string, int> _achivements;
        private readonly Dictionary<string, string> _misc;

        private readonly Dictionary<int, int> _skillUsage;

        /// <summary>
        /// Every kill is appended, so duplicates and their order are kept.
        /// </summary>
        private readonly List<int> _killedMonsters;

        private readonly Dictionary<int, int> _missionProgress;

        /// <summary>
        /// Each purchase is its own {typeId, amount} pair, not a running total.
        /// </summary>
        private readonly List<int[]> _boughtSkills;

        public StatisticsManager()
        {
            _achivements = new Dictionary<string, int>();
            _misc = new Dictionary<string, string>();

            _skillUsage = new Dictionary<int, int>();
            _killedMonsters = new List<int>();
            _missionProgress = new Dictionary<int, int>();
            _boughtSkills = new List<int[]>();
        }

        public void AddAchivement(string key)
        {
            if (_achivements.ContainsKey(key))
            {
                _achivements[key] = _achivements[key] + 1;
            }
            else
            {
                _achivements[key] = 1;
            }
        }

        /// <summary>
        /// Adds count to the key's counter, e.g. 3 then 2 on a new key leaves 5; AddAchivement does
        /// the same with count 1.
        /// </summary>
        public void AddMany(string key, int count)
        {
            if (_achivements.ContainsKey(key))
            {
                _achivements[key] = _achivements[key] + count;
            }
            else
            {
                _achivements[key] = count;
            }
        }

        public void AddKilledMonster(int id)
        {
            _killedMonsters.Add(id);
        }

        /// <summary>
        /// Only the latest progress per mission id is kept.
        /// </summary>
        public void UpdateMissionProgress(int missionId, int progress)
        {
            _missionProgress[missionId] = progress;
        }

        /// <summary>
        /// Usage is summed per skill id, unlike purchases.
        /// </summary>
        public void UseSkill(int typeId, int amount)
        {
            if (_skillUsage.ContainsKey(typeId))
            {
                _skillUsage[typeId] += amount;
            }
            else
            {
                _skillUsage[typeId] = amount;
            }
        }

        public void BuySkill(int typeId, int amount)
        {
            _boughtSkills.Add(new[] {typeId, amount});
        }

        public void SetString(string key, string value)
        {
            _misc[key] = value;
        }

        /// <summary>
        /// Writes achievement counters as numbers and misc values as strings directly on the root,
        /// then adds the four arrays: usage entries carry typeId and count, purchases carry typeId
        /// and amount, missions carry id and progress, and monsters are plain ids.
        /// </summary>
        public string GetJson()
        {
            JSONObject builder = new JSONObject();

            foreach (string key in _achivements.Keys)
            {
                builder.Add(key, new JSONNumber(_achivements[key]));
            }

            foreach (string key in _misc.Keys)
            {
                builder.Add(key, new JSONString(_misc[key]));
            }

            JSONArray skillUsageArr = new JSONArray();
            foreach (KeyValuePair<int, int> entry in _skillUsage)
            {
                JSONObject obj = new JSONObject();
                obj.Add("typeId", entry.Key);
                obj.Add("count", entry.Value);
                skillUsageArr.Add(obj);
            }
            builder.Add("skill_usage", skillUsageArr);

            JSONArray boughtSkillsArr = new JSONArray();
            // With purchases of 3 and then 2 for id 7, buy_skills holds two objects, not one with
            // amount 5.
            foreach (int[] entry in _boughtSkills)
            {
                JSONObject obj = new JSONObject();
                obj.Add("typeId", entry[0]);
                obj.Add("amount", entry[1]);
                boughtSkillsArr.Add(obj);
            }
            builder.Add("buy_skills", boughtSkillsArr);

            JSONArray monstersArr = new JSONArray();
            foreach (int id in _killedMonsters)
            {
                monstersArr.Add(new JSONNumber(id));
            }
            builder.Add("monsters", monstersArr);

            JSONArray missionsArr = new JSONArray();
            foreach (int id in _missionProgress.Keys)
            {
                JSONObject obj = new JSONObject();
                obj.Add("id", id);
                obj.Add("progress", _missionProgress[id]);
                missionsArr.Add(obj);
            }

            builder.Add("mission_goals", missionsArr);

            return builder.ToString();
        }
    }
}
