/*
 * Sink node with no value of its own: whenever it settles in the modified state, DoUpdate calls
 * the handler with the source's current value, so it reacts to each change of one prop.
 */
using System;
using System.Collections.Generic;

namespace ui.x.prop {
    public class ASink<T> : BaseProp {
        private readonly Action _handler;

        private ASink(Prop<T> parent, Action handler) {
            _handler = handler;
            AddParents(new List<BaseProp> {parent});
        }

        public static ASink<T> New(Prop<T> source, Action<T> handler) {
            // The handler is wrapped so the source is read at update time, not at creation.
            return new ASink<T>(source, () => handler(source.Get()));
        }

        protected override void DoUpdate() {
            _handler();
        }
    }
}
