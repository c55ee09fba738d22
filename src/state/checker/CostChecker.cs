/*
 * Turns a list of cost entries into one RejectEntry per entry, finding each item in GameState by
 * type id. AsProp and CheckOkAuto build Prop results, while AsValue builds plain entries from the
 * current state. CheckOkAuto folds the props into one bool that is true when no entry is rejected.
 */
using System.Collections.Generic;
using System.Linq;
using library.root;
using library.requirements.item.requirementsItem;
using state.items;
using state.reject;
using ui.x.prop;

namespace state.checker {

public static class CostChecker {


    public static List<Prop<RejectEntry>> AsProp(this List<CostItem> items) {
        return items
            .Select(item => CheckCost<Prop<RejectEntry>>(item, true))
            .Where(item => item != null)
            .ToList();
    }

    public static List<RejectEntry> AsValue(List<CostItem> items) {
        return items
            .Select(item => CheckCost<RejectEntry>(item, false))
            .Where(item => item != null)
            .ToList();
    }


    public static Prop<bool> CheckOkAuto(List<CostItem> items) {
        return AList<RejectEntry>
            .Of(items.Select(i => CheckCost<Prop<RejectEntry>>(i, true)).ToList())
            .Map(v => v.All(vv => !vv.Rejected));
    }


    /// <summary>
    /// T must match autoProp: Prop&lt;RejectEntry&gt; when it is true and RejectEntry when it is
    /// false. The cast through object lets the generic code compile, but a mismatch fails at run
    /// time.
    /// </summary>
    static T CheckCost<T>(CostItem item, bool autoProp) {
        Item sItem = GameState.OfTypeId(item.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, item.Amount))
            : (T) (object) new RejectEntry(sItem, item.Amount);
    }
}
}
