/*
 * Settable source node of the prop graph. A value is written with Set, or the node is bound once
 * to another Prop with Listen and afterwards copies that prop's value on each update. It registers
 * itself as a root when constructed.
 */
using System;
using System.Collections.Generic;

namespace ui.x.prop {
    public class AAttr<T> : Prop<T> {
        private Prop<T> _parent;

        public AAttr(T value = default(T)) {
            Set(value);
            AddRoot(this);
        }

        public void Set(T value) {
            if (_parent != null) {
                throw new InvalidOperationException("Property is listening");
            }
            
            Value = value;
            // A write while Valid marks the node Modified without counting a parent and queues it.
            // Writes in other states only replace Value.
            if (State == NodeState.Valid) {
                Touch(NodeState.Modified, false);
                AddToModified(this);
            }
        }

        protected override void DoUpdate() {
            if(_parent != null) Value = _parent.Get();
        }

        /// <summary>
        /// Only one Listen is allowed and nothing here clears _parent, so after it Set always
        /// throws.
        /// </summary>
        public void Listen(Prop<T> parent) {
            if (_parent != null) {
                throw new InvalidOperationException("Property is already listening");
            }
            
            _parent = parent;
            AddParents(new List<BaseProp>{parent}, true);
        }
        public static AAttr<T> New(T value) => new AAttr<T>(value);
    }
}
