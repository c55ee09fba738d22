/*
 * Base for modal popups that subclasses fill through MakeContent. Show puts the content on a
 * full-screen backdrop whose click pops the window only when canClose is true, otherwise it does
 * nothing. Destroy runs OnClose first, then removes the root, and needs a prior Show.
 */
using tutor.tag;
using ui;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;
using U = ui.x.support.U;
using X = ui.x.X;

namespace ui.layout.windows {
	public abstract class Popup {
		private readonly bool _canClose;
		private XObj _root;

		protected abstract XObj MakeContent();

		protected Popup(bool canClose) {
			_canClose = canClose;			
		}

		protected virtual bool Fade() => true;
		
		public void Show(int layer) {
			// Each layer is 2000 apart, so layer 2 sits at z 4000.
			var zIndex = layer * 2000;
			_root = X.BtnSliced(Fade() ? "ui.shade.black50" : "ui.shade.white00", _canClose ? (UnityAction) MWindow.Pop : () => {}, 
					null, null, U.Parent, U.Parent, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, zIndex)
				[
					X.BtnSliced("ui.shade.white00", null, null, null, U.Content, U.Content)[
						MakeContent()
					]
				];
			UiRoot.Add(_root);
		}

		protected virtual void OnClose() {}

		public void Destroy() {
			OnClose();
			_root.Destroy();
		}
	}
}
