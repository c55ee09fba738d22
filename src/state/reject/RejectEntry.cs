/*
 * Records, for one requirement, the item checked, the amount needed, whether the current value
 * falls short, and a priority used to pick which unmet requirement to show. The constructors
 * differ only in where the needed amount and the actual value come from; GetMainReject then scans
 * a list and returns the rejected entry with the highest priority.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using library.requirements.sub;
using library.root;
using state.items;

namespace state.reject
{
    public class RejectEntry
    {
        public readonly bool Rejected;
        public readonly ReqValue Needed;
        public readonly Item Item;
        public readonly int Priority;

        public RejectEntry(Item item, ReqAmount required)
        {
            Item = item;
            Needed = ReqValue.Of(required);
            Rejected = Needed.IsRejected(item.NumValue.Get());
            Priority = GetPriority(item);
        }

        public RejectEntry(Item item, int required)
        {
            Item = item;
            Needed = ReqValue.Of(required);
            Rejected = Needed.IsRejected(item.NumValue.Get());
            Priority = GetPriority(item);
        }
        
        public RejectEntry(Item item, int actual, int required)
        {
            Item = item;
            Needed = ReqValue.Of(required);
            Rejected = Needed.IsRejected(actual);
            Priority = GetPriority(item);
        }

        /// <summary>
        /// Builds a bare verdict with no item, needed value or priority, so Priority stays 0 and
        /// Item and Needed stay null.
        /// </summary>
        public RejectEntry(bool rejected)
        {
            Rejected = rejected;
        }

        /// <summary>
        /// Resource ids and tags are checked before type tests, so gold ranks 1, player level 12,
        /// common 3, rare 4 and other resources 2; any item type not listed here throws.
        /// </summary>
        private int GetPriority(Item item)
        {
            if (item is SResource)
            {
                if (item.TypeId == PermanentId.IdGold)
                    return 1;
                if (item.TypeId == PermanentId.IdPlayerLevel)
                    return 12;
                var tags = ((SResource) item).LibItem.Tags;
                if (tags.Contains("common"))
                    return 3;
                if (tags.Contains("rare"))
                    return 4;
                return 2;
            }
            if (item is SMission)
                return 4;
            if (item is SStage)
                return 5;
            if (item is SQuest)
                return 6;
            if (item is SAchievement)
                return 7;
            if (item is SSkill)
                return 8;
            if (item is SCollection)
                return 9;
            if (item is SLevel)
                return 10;
            if (item is STier)
                return 11;
            if (item is SRefillable)
                return 13;
            throw new InvalidOperationException("Cannot calculate priority for item " + item);
        }

        [CanBeNull]
        public static RejectEntry GetMainReject(List<RejectEntry> rejectEntries)
        {
            RejectEntry result = null;
            // Starting at -1 lets any rejected entry win, even one with priority 0; on ties the
            // earlier entry stays because the comparison is strict, and a null or fully passing
            // list gives null.
            var maxPrior = -1;
            if (rejectEntries != null)
                foreach (var requirementReject in rejectEntries)
                    if (requirementReject.Rejected && requirementReject.Priority > maxPrior)
                    {
                        result = requirementReject;
                        maxPrior = requirementReject.Priority;
                    }
            return result;
        }
    }
}
