/*
 * Settable root prop: Set stores the value and, if the node was valid, marks it and its
 * descendants modified and queues it so the next Tick settles the change.
 */
namespace ui.x.prop {
    public class AVar<T> : Prop<T> {
        public AVar(T value = default(T)) : base() {
            Set(value);
            AddRoot(this);
        }

        public static AVar<T> New(T value = default(T)) {
            return new AVar<T>(value);
        }

        public void Set(T value) {
            Value = value;
            // Already pending: the stored value is picked up by the settle that is due.
            if (State != NodeState.Valid) {
                return;
            }
            Touch(NodeState.Modified, false);
            AddToModified(this);
        }
    }
}
