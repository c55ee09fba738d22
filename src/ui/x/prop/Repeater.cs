/*
 * Keeps a generated list of elements inside a parent: attaching adds the current elements, and
 * each change of the list replaces all of them.
 */
using System.Collections.Generic;
using ui.x.raw;

namespace ui.x.prop {
    public class Repeater : IDynamicNode {
        private readonly Prop<List<XObj>> _elements;
        private ASink<List<XObj>> _action;

        public Repeater(Prop<List<XObj>> elements) {
            _elements = elements;
        }

        public void AttachToParent(XObj parent, Prop<bool> show) {
            show.DependOn(_elements);
            
            List<XObj> el = _elements.Get();
            if (el != null) {
                foreach (XObj e in el) {
                    parent.Add(e);
                }
            }

            // Every previous element is destroyed before the new list is added, and el keeps the
            // new list so the next change can remove it. Each new list is enumerated directly, so
            // it must not be null.
            _action = _elements.MapAction(delegate(List<XObj> l) {
                if (el != null) {
                    foreach (XObj e in el) {
                        e.Destroy();
                    }
                }
                foreach (XObj i in l) {
                    parent.Add(i);
                }
                el = l;
            });
        }

        public void Destroy() {
            _action.Destroy();
        }
    }
}
