/*
 * Base of the animation tree. Activate stamps the start time, runs Init and ticks once. Each Tick
 * runs Execute, and when Execute reports completion every child is activated with the same time;
 * children not yet finished are handed to storage. The chaining methods only attach children, so
 * nothing runs until the root is activated.
 */
using System.Collections.Generic;
using coregame.renderer.maneuver.storage;

namespace coregame.renderer.maneuver {
    public abstract class Maneuver : IChainable, IExecutable {
        protected List<Maneuver> Children = new List<Maneuver>();

        double _activateTime;
        double _currentTime;
        /// <summary>
        /// Last node of the Then chain. Fork, Then and WhenSome attach to it, so a.Then(b).Fork(c)
        /// starts c when b finishes.
        /// </summary>
        Maneuver _tail;

        protected Maneuver() { _tail = this; }

        protected double ElapsedTime { get { return _currentTime-_activateTime;} }

        public bool Activate(double time, IManeuverStorage storage) {
            _activateTime = time;
            Init();
            return Tick(time, storage);
        }
        public bool Tick(double time, IManeuverStorage storage) {
            _currentTime = time;
            var flag = Execute();
            if (flag) {
                foreach (var maneuver in Children) {
                    // Children start with the same time, so zero-length steps cascade within one
                    // tick.
                    if (!maneuver.Activate(time, storage)) {
                        storage.Add(maneuver);
                    }
                }
                // Cleared so that a repeated completion cannot restart them.
                Children.Clear();
            }
            return flag;
        }

        protected virtual void Init() { }
        protected abstract bool Execute();

        public IChainable Fork(params IChainable[] others) {
            foreach (var other in others) {
                _tail.Children.Add((Maneuver) other);
            }
            return this;
        }

        public IChainable Then(IChainable other) {
            // Casts to Maneuver; any other IChainable throws InvalidCastException.
            _tail.Children.Add((Maneuver) other);
            _tail = ((Maneuver) other)._tail;
            return this;
        }
        
        public IChainable WhenAll(params IChainable[] others) { 
            return WhenSome(others.Length, others);
        }

        public IChainable WhenAny(params IChainable[] others) { 
            return WhenSome(1, others);
        }

        public IChainable WhenSome(int count, params IChainable[] others) {
            foreach (var other in others) {
                _tail.Children.Add((Maneuver) other);
            }

            // Each branch is chained into a join that counts activations. Example, WhenAll(a, b):
            // a finishing leaves 1 needed, then b finishing leaves 0 and the join's children
            // start.
            _tail = new JoinManeuver(count, others);
            return this;
        }

        private class JoinManeuver : Maneuver {
            private int _needActivated;

            public JoinManeuver(int count, params IChainable[] others) {
                foreach (var other in others) {
                    other.Then(this);   
                }
                _needActivated = count;
            }
            
            protected override void Init() { _needActivated--; }
            protected override bool Execute() { return _needActivated <= 0; }
        }
    }
}
