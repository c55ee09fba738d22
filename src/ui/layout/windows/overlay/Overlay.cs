/*
 * Full-screen dimmed button at z 100000 with an empty action. Subclasses replace Show and assign
 * Root. Destroy requires Root from a prior Show.
 */
using tutor.runner;
using tutor.tag;
using ui.q.lego.windows;
using ui.q.types;
using ui.scene;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using U = ui.x.support.U;

namespace ui.layout.windows.overlay {
	public class Overlay {
		protected XObj Root { get; set; }

		public virtual void Show() {
			Root = X.BtnSliced("ui.shade.black50", () => { }, null, null, U.Parent, U.Parent,
				0, 0, 0, 0, Anchor.Middle, 1, 1, 1, 100000);
			UiRoot.Add(Root);
		}

		public void Destroy() {
			Root.Destroy();
		}
	}
}
