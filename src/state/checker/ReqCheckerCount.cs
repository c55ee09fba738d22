/*
 * Counts the entries in actual that value accepts, and passes true to RejectEntry when count.Check
 * fails on that number.
 */
using System.Collections.Generic;
using System.Linq;
using library.requirements.sub;
using state.reject;

namespace state.checker {

public static partial class ReqChecker {

    static RejectEntry CheckCount(List<int> actual, ReqAmount value, ReqAmount count) {
        return new RejectEntry(!count.Check(actual.Count(v => value.Check(v))));
    }
}
}
