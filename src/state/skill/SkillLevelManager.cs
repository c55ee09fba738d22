/*
 * Holds a static table of skill level data keyed by level, filled by Init and read by the lookups;
 * MaxLevel keeps the largest level seen across all Init calls, and repeated levels overwrite
 * earlier entries.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using library.heroSkillLevel;
using System.Linq;

namespace state.skill
{
    public static class SkillLevelManager
    {
        private static readonly Dictionary<int, HeroSkillLevel> LevelData = new Dictionary<int, HeroSkillLevel>();
        public static int MaxLevel;

        [Pure]
        public static HeroSkillLevel GetForLevel(int level)
        {
            // Any lookup failure, such as a missing level, is rethrown as
            // InvalidOperationException naming the level.
            try
            {
                return LevelData[level];
            }
            catch (Exception)
            {
                throw new InvalidOperationException("Not found " + level);
            }
        }

        public static void Init(List<HeroSkillLevel> levels)
        {
            foreach (var heroSkillLevel in levels)
            {
                LevelData[heroSkillLevel.Level] = heroSkillLevel;
                MaxLevel = Math.Max(MaxLevel, heroSkillLevel.Level);
            }
        }

        public static int MaxLevelForHeroLevel(int heroLevel)
        {
            // Max throws when no level's hero requirement is met, including before Init.
            return LevelData.Values
                .Where(v => v.RequirementHeroLevel <= heroLevel)
                .Select(v => v.Level)
                .Max();
        }
    }
}
