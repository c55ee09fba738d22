/*
 * Follows one prop. On each update it calls the handler with the previous and the new value, then
 * keeps the new one.
 */
using System;
using System.Collections.Generic;

namespace ui.x.prop {
    public class AChange<T> : Prop<T> {
        private readonly Prop<T> _parent;
        private readonly Action<T, T> _handler;

        public AChange(Prop<T> parent, Action<T, T> handler) {
            AddParents(new List<BaseProp> {parent}, true);
            _parent = parent;
            _handler = handler;
        }

        public static AChange<T> New(Prop<T> source, Action<T, T> handler) => new AChange<T>(source, handler);

        protected override void DoUpdate() {
            var nextValue = _parent.Get();
            // On the first update the previous value is default(T), since Value is never set
            // beforehand.
            _handler(Value, nextValue);
            Value = nextValue;
        }
    }
}
