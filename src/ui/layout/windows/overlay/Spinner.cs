/*
 * Overlay variant that adds a spinning wheel image and a wait label. Show subscribes Rotator to
 * Ticker.OnTick. Stop only unsubscribes it and leaves the overlay in place, which the base Destroy
 * removes.
 */
using system.localization;
using ui.q.types;
using ui.scene;
using ui.x;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using U = ui.x.support.U;

namespace ui.layout.windows.overlay {
	public class Spinner : Overlay {
		private XImg _wheel;
		private double _angle;
		
		public override void Show() {
			Root = X.BtnSliced("ui.shade.black50", () => { }, null, null, U.Parent, U.Parent,
				0, 0, 0, 0, Anchor.Middle, 1, 1, 1, 100000)[
				_wheel = X.Img("ui.spinner"),
				X.DivFixed(null, null, null, Anchor.Middle, 0, 62, 0, 0, 0, 0, 1, 0.6)[
					Txt.SpinnerText(L.Spinner.Wait)
				]
			];
			UiRoot.Add(Root);

			Ticker.OnTick += Rotator;
		}

		public void Stop() {
			Ticker.OnTick -= Rotator;
		}

		private void Rotator() {
			// The angle comes from absolute game time rather than being accumulated, so it grows
			// by 150 for every second.
			_angle = Time.time * 150;
			_wheel.Angle.Set(_angle);
		}
	}
}
