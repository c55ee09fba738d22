/*
 * Base for nodes that carry a value: Get returns the last computed value, and DependOn or Undepend
 * add or drop an extra parent, queuing the node for the next Tick when nothing upstream is
 * pending.
 */
using System.Collections.Generic;

namespace ui.x.prop {
    public class Prop<T> : BaseProp {
        protected T Value;

        public Prop() {
        }

        public T Get() {
            return Value;
        }

        public void DependOn(BaseProp parent) {
            AddParents(new List<BaseProp> { parent });
        }

        public void Undepend(BaseProp parent) {
            RemoveParents(new List<BaseProp> { parent });
        }

        /// <summary>
        /// Each conversion creates a new AVar node.
        /// </summary>
        public static implicit operator Prop<T>(T value) {
            return AVar<T>.New(value);
        }
    }
}
