/*
 * Passes a parent's value through unchanged, but marks its children Modified only when the
 * supplied detector returns true for the parent's new value against the cached one.
 */
using System;
using System.Collections.Generic;

namespace ui.x.prop {
    public class ACache<T> : Prop<T> {
        private readonly Prop<T> _parent;
        private readonly Func<T, T, bool> _changeDetector;

        private ACache(Prop<T> parent, Func<T, T, bool> changeDetector) {
            _parent = parent;
            _changeDetector = changeDetector;
            AddParents(new List<BaseProp> {parent}, true);
        }

        /// <summary>
        /// ModifiedParents is incremented when asked. The node then acts only from Valid, or from
        /// Unknown when the new state is Modified. Its children are touched as Unknown and count
        /// this node as an unsettled parent only if it was Valid.
        /// </summary>
        protected override void Touch(NodeState newState, bool incUnsettled) {
            if (incUnsettled) {
                ModifiedParents++;
            }

            if (State == NodeState.Valid || State == NodeState.Unknown && newState == NodeState.Modified) {
                TouchChildren(NodeState.Unknown, State == NodeState.Valid);
                State = newState;
            }
        }

        protected override void DoUpdate() {
            // The detector gets the fresh parent value first and the cached value second. Value is
            // replaced either way.
            var changed = _changeDetector(_parent.Get(), Value);
            Value = _parent.Get();
            if (changed) {
                TouchChildren(NodeState.Modified, false);
            }
        }

        public static ACache<T> New(Prop<T> parent, Func<T, T, bool> changeDetector) => new ACache<T>(parent, changeDetector);
    }
}
