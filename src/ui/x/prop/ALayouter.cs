/*
 * Layout node in the prop graph. Its update gives a caller-supplied handler the node or its set
 * parent, the inputs and the outputs, then copies its own Value to every fixed output. Inputs,
 * watched props, a listened source and the set parent become parents of this node. An added
 * output, fixed or not, is linked the other way, by calling DependOn on it with this node.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ui.x.prop {
    public class ALayouter<T> : Prop<T> {
        private Action<ALayouter<T>, List<ALayouter<T>>, List<ALayouter<T>>> _handler;
        private ALayouter<T> _parent;

        private List<ALayouter<T>> _inputs = new List<ALayouter<T>>();
        private List<ALayouter<T>> _outputs = new List<ALayouter<T>>();
        private List<ALayouter<T>> _fixedOutputs = new List<ALayouter<T>>();

        public ALayouter(Action<ALayouter<T>, List<ALayouter<T>>, List<ALayouter<T>>> handler) {
            _handler = handler;
        }

        public void Set(T value) { Value = value; }

        public void Listen(Prop<T> from) {
            // The source is wrapped in Map, whose function copies each new value into this node
            // and returns a dummy 0. That mapped prop becomes the parent.
            AddParents(new List<BaseProp> {from.Map(v => {Value = v; return 0;})}, true);
        }
        
        public void SetThisParent(ALayouter<T> parent) {
            _parent = parent;
            AddParents(new List<BaseProp> {parent}, true);
        }

        public void AddInput(ALayouter<T> input) {
            _inputs.Add(input);
            AddParents(new List<BaseProp> {input}, true);
        }

        /// <summary>
        /// List.Remove drops only the first matching entry if the same input was added twice.
        /// </summary>
        public void RemoveInput(ALayouter<T> input) {
            _inputs.Remove(input);
            RemoveParents(new List<BaseProp> {input}, true);
        }

        public void AddOutput(ALayouter<T> output) {
            _outputs.Add(output);
            output.DependOn(this);
        }

        public void RemoveOutput(ALayouter<T> output) {
            _outputs.Remove(output);
            output.Undepend(this);
        }
        
        public void AddFixedOutput(ALayouter<T> output) {
            _fixedOutputs.Add(output);
            output.DependOn(this);
        }

        public void RemoveFixedOutput(ALayouter<T> output) {
            _fixedOutputs.Remove(output);
            output.Undepend(this);
        }
        
        public void Watch(BaseProp prop) {
            AddParents(new List<BaseProp> {prop}, true);
        }

        public void Unwatch(BaseProp prop) {
            RemoveParents(new List<BaseProp> { prop }, true);
        }

        /// <summary>
        /// OrderBy is stable and is applied only to inputs and outputs; fixed outputs keep their
        /// insertion order.
        /// </summary>
        public void FixOrder(Func<ALayouter<T>, int> inputsOrderer, Func<ALayouter<T>, int> outputsOrderer) {
            _inputs = _inputs.OrderBy(inputsOrderer).ToList();
            _outputs = _outputs.OrderBy(outputsOrderer).ToList();
        }

        protected override void DoUpdate() {
            // The first argument is _parent once SetThisParent has been called, and this node
            // otherwise.
            _handler(_parent ?? this, _inputs, _outputs);
            
            // Fixed outputs are set after the handler, so they receive Value as the handler left
            // it.
            foreach (var o in _fixedOutputs) {
                o.Set(Value);
            }
        }
    }
}
