/*
 * Keeps one generated element inside a parent: attaching adds the current element, then a sink on
 * each change destroys the previous element and adds the new one.
 */
using ui.x.raw;

namespace ui.x.prop {
	public interface IDynamicNode {
		void AttachToParent(XObj parent, Prop<bool> show);
		void Destroy();
	}
	
	public class IfNode : IDynamicNode {
		private readonly Prop<XObj> _element;
		private ASink<XObj> _action;

		public IfNode(Prop<XObj> element) {
			_element = element;
		}

		public void AttachToParent(XObj parent, Prop<bool> show) {
			// show depends on the element, so show stays pending until the element settles.
			show.DependOn(_element);

			XObj el = _element.Get();
			if (el != null) {
				parent.Add(el);
			}
			
			_action = _element.MapAction((XObj newValue) => {
				if (el != null) {
					el.Destroy();
				}
				parent.Add(newValue);
				el = newValue;
			});
		}

		/// <summary>
		/// Only stops further swaps; AttachToParent must have run first, since it sets _action.
		/// </summary>
		public void Destroy() {
			_action.Destroy();
		}
	}
}
