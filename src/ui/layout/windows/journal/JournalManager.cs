/*
 * Tracks which journal entries the player has unlocked, each paired with a formatted date, and
 * publishes the list through JournalEvents. Init first restores entries from local storage, then
 * watches the requirements of every remaining journal item. When a watched requirement becomes
 * true, the item is stamped with a date, saved to storage and appended to the published list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.root.rootJournal;
using state.checker;
using ui.x.prop;
using utils.lang;

namespace ui.layout.windows.journal
{
    public static class JournalManager
    {
        public static readonly AVar<List<Pair<string, JournalItem>>> JournalEvents = new AVar<List<Pair<string, JournalItem>>>(null);

        public static void Init(List<JournalItem> rootJournal)
        {
            var completeCache = new HashSet<int>();
            var existingEntries = system.storage.LocalStorage.Journal;
            // Keys root items by JournalId; when two share an id, the first one wins.
            var dictionary = rootJournal.GroupBy(e => e.JournalId).ToDictionary(e => e.Key, e => e.First());
            var actualEntries = new List<Pair<string, JournalItem>>();
            foreach (var pair in existingEntries)
            {
                // Stored ids that no longer exist in the root journal are skipped. Removing a
                // matched id keeps restored items out of the watch loop below.
                if (dictionary.ContainsKey(pair.First))
                {
                    actualEntries.Add(new Pair<string, JournalItem>(pair.Second, dictionary[pair.First]));
                    dictionary.Remove(pair.First);
                }
            }

            JournalEvents.Set(actualEntries);

            foreach (var journalItem in dictionary.Values)
            {
                var t = ReqChecker.CheckOkProp(journalItem.Requirements);
                // Copies the id and the item into locals so that each closure keeps its own
                // values.
                int id = journalItem.JournalId;
                var entry = journalItem;
                var newVar = t.Cached((a, b) => a != b).MapAction(v =>
                {
                    // completeCache is shared by all closures, so each id is recorded at most once
                    // during this Init.
                    if (v && !completeCache.Contains(id))
                    {
                        completeCache.Add(id);
                        var date = GetDateForJournal();
                        existingEntries.Add(new Pair<int, string>(id, date));
                        // Writes the updated list back through the LocalStorage.Journal property
                        // after each addition.
                        system.storage.LocalStorage.Journal = existingEntries;
                        actualEntries.Add(new Pair<string, JournalItem>(date, entry));
                        // The same actualEntries list is mutated and then set again.
                        JournalEvents.Set(actualEntries);
                    }
                });

                JournalEvents.DependOn(newVar);
            }
        }

        private static string GetDateForJournal()
        {
            var now = DateTime.Now;
            // Formats the date as a four-digit year minus 400, then a two-digit month and a
            // two-digit day, separated by dots.
            return $"{now.Year - 400:0000}.{now.Month:00}.{now.Day:00}";
        }
    }
}
