/*
 * Gathers the values of a changing set of element props into one List that is refilled on each
 * update. Props added with Add are both parents and value holders. Props added with Watch are
 * parents only, so they trigger a refill without adding entries. Repeat maps the list through a
 * generator into XObj for a Repeater.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.x.raw;

namespace ui.x.prop {
    public class AList<T> : Prop<List<T>> {
        private List<Prop<T>> _valueHolders = new List<Prop<T>>();

        private AList(List<Prop<T>> parents) {
            // The same List instance is kept for the node's life and filled in place.
            Value = new List<T>();
            foreach (var sel in parents) {
                Add(sel);
            }

            // The node is queued as modified on construction, so it gets an update that fills the
            // list from the initial elements.
            AddToModified(this);
        }
        public void Add(Prop<T> element) {
            _valueHolders.Add(element);
            AddParents(new List<BaseProp> { element }, true);
        }

        public void Remove(Prop<T> element) {
            _valueHolders.Remove(element);
            RemoveParents(new List<BaseProp> { element }, true);
        }
        
        public void Watch(BaseProp prop) {
            AddParents(new List<BaseProp> {prop}, true);
        }

        public void Unwatch(BaseProp prop) {
            RemoveParents(new List<BaseProp> {prop}, true);
        }

        protected override void DoUpdate() {
            Value.Clear();
            // Capacity is set only after Clear, while Count is 0, since a capacity below Count
            // would throw.
            Value.Capacity = _valueHolders.Count;
            foreach (var el in _valueHolders) {
                Value.Add(el.Get());
            }
        }

        public Repeater Repeat(Func<T, XObj> generator) {
            // The generator runs over the whole list each time it changes, giving a new List of
            // XObj.
            return new Repeater(this.Map<List<XObj>, List<T>>(l => l.Select(generator).ToList()));
        }

        public static AList<T> Of(List<Prop<T>> parents) {
            // A null list gives an empty AList instead of failing in the constructor's loop.
            if (parents == null) return new AList<T>(new List<Prop<T>>());
            return new AList<T>(parents);
        }
    }
}
