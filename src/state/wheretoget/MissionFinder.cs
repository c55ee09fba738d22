/*
 * Ranks missions by how much of one resource their rewards can give, summing the maximum of every
 * matching reward, drops those that give none, and returns the top ones, highest first.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using state.items;
using utils.lang;

namespace state.wheretoget
{
    public static class MissionFinder
    {
        [Pure]
        public static List<SMission> FindRelevantMissions(int resTypeId, int count = 3)
        {
            // Only missions reporting themselves available are considered; the default count is 3.
            return GameState.ListAll<SMission>()
                .Where(m => m.IsAvailable())
                .Select(m => new Pair<SMission, int>(m, m.LibItem.Rewards
                                 .Where(r => r.TypeId == resTypeId)
                                 .Select(r => r.Max).Sum()))
                .Where(m => m.Second > 0)
                .OrderByDescending(e => e.Second)
                .Take(count)
                .Select(m => m.First)
                .ToList();
        }

        [Pure]
        public static List<SMission> FindRelevantMissionsWithClosed(int resTypeId, int count)
        {
            return GameState.ListAll<SMission>()
                .Where(m => m.LibItem.Repeatable == 1 || m.NumValue.Get() != 1)
                .Select(m => new Pair<SMission, int>(m, m.LibItem.Rewards
                                 .Where(r => r.TypeId == resTypeId)
                                 .Select(r => r.Max).Sum()))
                .Where(m => m.Second > 0)
                .OrderByDescending(e => e.Second)
                .Take(count)
                .Select(m => m.First)
                .ToList();
        }
    }
}
