/*
 * Turns a list of level entries and a reactive current level into reactive views of the current
 * entry, the next entry, max-level status, and the next level's costs and requirement checks.
 * Entries are indexed by level in arrays sized to the highest level, so levels must be
 * non-negative and a level with no entry stays default or null. Each level's rejects are its
 * requirement checks followed by its cost checks, and all outputs are derived from the current
 * level prop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using library.requirements;
using library.root;
using state.checker;
using state.reject;
using ui.x.prop;
using utils.lang;

namespace state.utils
{
    public class Upgradable<T>
    {
        public readonly Prop<T> LibItem;
        public readonly Prop<T> NextLevelInfo;
        public readonly Prop<bool> IsMaxLevel;
        public readonly Prop<List<RejectEntry>> NextLevelCost;
        public readonly Prop<List<RejectEntry>> NextLevelRejects;
        public readonly Prop<bool> IsNextLevelRejected;
        public readonly Prop<RejectEntry> NextLevelMainReject;


        public Upgradable(
            [NotNull] List<T> input,
            [NotNull] Func<T, int> lvlGetter,
            [NotNull] Prop<int> curLevel,
            [NotNull] Func<T, Requirements> reqGetter,
            [CanBeNull] Func<T, List<CostItem>> costGetter
        )
        {
            // Max throws on an empty input list.
            var maxLevel = input.Max(lvlGetter);
            var levels = new T[maxLevel + 1];
            var costs = new Prop<List<RejectEntry>>[maxLevel + 1];
            var rejectEntries = new Prop<List<RejectEntry>>[maxLevel + 1];
            foreach (var obj in input)
            {
                var level = lvlGetter(obj);
                levels[level] = obj;
                // Without a cost getter each level gets an empty cost list.
                var entryCost = costGetter == null
                    ? AList<RejectEntry>.Of(new List<Prop<RejectEntry>>())
                    : AList<RejectEntry>.Of(costGetter(obj).AsProp());
                costs[level] = entryCost;
                var entryReq = AList<RejectEntry>.Of(reqGetter(obj).CreatePropChecker());
                rejectEntries[level] = AFunc<List<RejectEntry>>.Of(
                    (Prop<List<RejectEntry>>) entryReq,
                    (Prop<List<RejectEntry>>) entryCost,
                    (r, c) => LangExtensions.Concat(r, c));
            }

            LibItem = curLevel.Map(lvl => levels[lvl]);
            // At max level the next entry is default, which is null for reference types.
            NextLevelInfo = curLevel.Map(lvl => lvl == maxLevel ? default(T) : levels[lvl + 1]);
            IsMaxLevel = curLevel.Map(lvl => lvl >= maxLevel);
            Prop<List<RejectEntry>> empty = new List<RejectEntry>();
            NextLevelCost = curLevel.MapAuto(lvl => lvl < maxLevel ? costs[lvl + 1] : empty);
            // Null at max level, which IsNextLevelRejected treats as not rejected.
            NextLevelRejects = curLevel.MapAuto(lvl => lvl < maxLevel ? rejectEntries[lvl + 1] : null);
            IsNextLevelRejected =
                NextLevelRejects.Map(el => el != null && el.Exists(e => e.Rejected));
            NextLevelMainReject = NextLevelRejects.Map(RejectEntry.GetMainReject);
        }
        
    }
}
