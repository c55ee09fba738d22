/*
 * Builds the splash pane with a progress bar, a percentage label and the application version at
 * the bottom.
 */
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using UnityEngine;

namespace ui.layout.windows {
	public static class Preloader {
		public static XObj Pane(Prop<double> progress) => 
			X.ImgSlicedFixed("splash.screen", null, null, null, 0, 0, 0, 0, Anchor.Middle, 0, 0)[
				X.VDivFixed(null, null, null, 0, 0, 0, 0, 20, Anchor.MiddleBottom, 0, 360, Anchor.Middle)[
					X.MiniPreloaderBar(292, progress),
					Txt.Preloader(progress.Map(v => L.Fixed(((int) (v * 100)) + "%")))
				],
				X.DivFixed(null, null, null, Anchor.MiddleBottom, 0, 0, 0, 0, 0, 20)[
					Txt.Version(L.Fixed(Application.version))
				]
			];
	}
}
