/*
 * Holds a list of edit entries and offers two registration methods: one for a named read-only
 * getter and one for a property expression, each with an optional Func<bool> and a column span.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using system.localization;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using Object = UnityEngine.Object;

namespace ui.q.gui {
    public class PropEditor {
        private List<EditEntry> props = new List<EditEntry>();

        public void AddReadOnly(string name, Func<object> getter, Func<bool> display = null, int colspan = 1) {
        }

        /// <summary>
        /// Taking Expression&lt;Func&lt;T&gt;&gt; means a lambda such as () =&gt; obj.Field arrives
        /// as an expression tree rather than a compiled delegate.
        /// </summary>
        public void AddProp<T>(Expression<Func<T>> expr, Func<bool> display = null, int colSpan = 1) {
        }
    }
}
