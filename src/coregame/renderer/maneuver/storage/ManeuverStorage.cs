/*
 * Keeps executables in a doubly linked list and ticks them front to back, unlinking each one whose
 * Tick returns true. Executables added through Add during a tick go right after the node being
 * ticked. AddSpecial puts an executable at the head and needs no tick.
 */
namespace coregame.renderer.maneuver.storage {
    public class ManeuverStorage : IManeuverStorage {
        Node _cur;
        Node _head;
        Node _insertTarget;
        bool _inTick;
        Node _next;

        public ManeuverStorage() {
            
        }

        public void Add(IExecutable child) {
            // Add depends on _insertTarget and _next, which only Tick sets, so calling it outside
            // a tick is rejected.
            if (!_inTick) {
                throw new System.InvalidOperationException("Cannot add a child outside tick");
            }
            
            var node = new Node {Next = _next, Prev = _insertTarget, Value = child};
            if (_next != null) {
                _next.Prev = node;
            }

            _insertTarget.Next = node;
            // Moving the insert point to the new node keeps several adds from one Tick in call
            // order.
            _insertTarget = node;
        }

        public void Tick(double time) {
            _inTick = true;
            for (_cur = _head; _cur != null; _cur = _next) {
                // _next is read before ticking, so nodes added during this call sit before it and
                // are skipped this pass, running on the next Tick.
                _next = _cur.Next;
                _insertTarget = _cur;

                var isFinish = _cur.Value.Tick(time, this);
                if (isFinish) {
                    // By now _cur.Next may be a node added during this tick, so unlinking keeps
                    // such nodes in the list.
                    if (_cur.Prev != null) {
                        _cur.Prev.Next = _cur.Next;
                    }
                    else {
                        _head = _cur.Next;
                    }

                    if (_cur.Next != null) {
                        _cur.Next.Prev = _cur.Prev;
                    }

                    _cur.Prev = null;
                    _cur.Next = null;
                }
            }

            _inTick = false;
        }

        public void AddSpecial(IExecutable child) {
            var node = new Node {Next = _head, Value = child};
            if (_head != null) {
                _head.Prev = node;
            }

            _head = node;
        }

        class Node {
            public Node Next;
            public Node Prev;

            public IExecutable Value;
        }
    }
}
