/*
 * Chaining helpers for building XObj trees. The XObj overloads of _ and NestedIn add the child and
 * return the parent, so calls can be strung together. The IDynamicNode overload and NestedInMulti
 * return whatever Add returns.
 */
using ui.x.prop;

namespace ui.x.raw {
    public static class XObjExt {
        public static XObj _(this XObj parent, XObj child) {
            parent.Add(child);
            return parent;
        }

        public static XObj _(this XObj parent, IDynamicNode child) {
            return parent.Add(child);
        }

        public static XObj NestedIn(this XObj parent, XObj child) {
            parent.Add(child);
            return parent;
        }

        public static XObj NestedInMulti(this XObj parent, params XObj[] children) {
            return parent.Add(children);
        }
    }
}
