/*
 * Reads the player's level from the game state and answers level questions from the LevelLibData
 * table, which has to be assigned before these methods run. SetAndCheckPlayerLevel remembers the
 * last level it saw so callers can detect a change, and the XP methods look up the threshold for
 * the current or next level. GetBonusesForLevel derives stat bonuses from one level's stamina,
 * agility and strength plus the start values of three bonus items.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using library.root.rootLevel;
using state.items;
using utils.lang;

namespace state.utils
{
    public static class PlayerLevelsInfo
    {
        public static List<UserLevel> LevelLibData;
        /// <summary>
        /// Starts at 0, so the first call reports a change unless the level is 0.
        /// </summary>
        private static int _lastLevel;

        public static bool SetAndCheckPlayerLevel()
        {
            var newStatLevel = GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get();
            var result = newStatLevel != _lastLevel;
            _lastLevel = newStatLevel;
            return result;
        }

        public static int NextLevelXp()
        {
            var level = GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get();
            var data = LevelLibData.FirstOrDefault(d => d.Level == level + 1);
            // -1 means the table has no entry for the next level, such as beyond the last listed
            // level.
            return data == null ? -1 : data.Experience;
        }

        public static int CurLevelXp()
        {
            var level = GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get();
            var data = LevelLibData.FirstOrDefault(d => d.Level == level);
            return data == null ? -1 : data.Experience;
        }

        [Pure]
        public static List<Pair<int, double>> GetBonusesForLevel(int lvl)
        {
            // First throws if the level is not in the table.
            var levelData = LevelLibData.First(d => d.Level == lvl);
            
            var attackSpeedStart = GameState.OfTypeId<SBonus>(PermanentId.BonusAttackSpeed).LibItem.StartValue;
            var movSpeedStart = GameState.OfTypeId<SBonus>(PermanentId.BonusMovementSpeed).LibItem.StartValue;
            var critMultStart = GameState.OfTypeId<SBonus>(PermanentId.BonusCritMultiplier).LibItem.StartValue;

            var stamina = levelData.Stamina;
            var agility = levelData.Agility;
            var strength = levelData.Strength;

            // Integer stats are rounded by adding 0.5 before the cast and percentages are stored
            // as fractions; at level 1 with stamina 20, health is 50 + 0 + 0 = 50, and agility 28
            // gives crit (2 + 2) * 0.01 = 0.04.
            return new List<Pair<int, double>>
            {
                new Pair<int, double>(PermanentId.BonusStamina, stamina),
                new Pair<int, double>(PermanentId.BonusAgility, agility),
                new Pair<int, double>(PermanentId.BonusStrength, strength),
                
                new Pair<int, double>(PermanentId.BonusAttackSpeed, attackSpeedStart),
                new Pair<int, double>(PermanentId.BonusMovementSpeed, movSpeedStart),
                new Pair<int, double>(PermanentId.BonusCritMultiplier, critMultStart),
                
                new Pair<int, double>(PermanentId.BonusHealth, (int)(50 + (stamina - 20) * 3 + (lvl - 1) * (lvl - 1) * 2 + 0.5)),
                new Pair<int, double>(PermanentId.BonusAttack, (int)((lvl + agility + strength * 3 - 40) * attackSpeedStart + 0.5)),
                new Pair<int, double>(PermanentId.BonusArmor, (int)(agility * lvl * (agility * 1.2 / (agility + 400 + 85*lvl)) + 0.5)),
                
                
                new Pair<int, double>(PermanentId.BonusCritPercent, (2 + agility/14.0)*0.01),
                new Pair<int, double>(PermanentId.BonusDodgePercent, (2 + agility/14.0)*0.01),
                new Pair<int, double>(PermanentId.BonusAntiCritPercent, (2 + agility/21.0)*0.01),
                new Pair<int, double>(PermanentId.BonusAntiDodgePercent, (2 + agility/21.0)*0.01),
                new Pair<int, double>(PermanentId.BonusIgnoreArmor, (int)(agility * lvl * (agility * 1.5 / (agility + 400 + 85*lvl)) + 0.5)),
            };
        }
    }
}
