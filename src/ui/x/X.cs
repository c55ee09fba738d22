/*
 * Factory methods that build the XObj element tree with defaults filled in. Each Block variant
 * passes anchor Middle at offset 0, 0, while each Fixed variant takes anchor, x and y from the
 * caller. Omitted sizes become U.Content for containers, U.Parent for the scroll box and U.Default
 * for images and buttons. A null show becomes true. As ImgFixed shows, the constructor arguments
 * after x, y are scaleX, scaleY, angle, opacity, z and alignment. Bare strings, bools and doubles
 * are passed where Prop or U values are expected, so those types convert implicitly.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.x {
	public static class X {
		/// <summary>
		/// The element itself always gets anchor Middle. Alignment is a separate argument that goes
		/// after z.
		/// </summary>
		public static XObj Div(U width = null, U height = null, Prop<bool> show = null, double padL = 0, double padR = 0,
			double padT = 0, double padB = 0, Anchor alignment = Anchor.Middle, int z = 1, string id = null) {
			return new XObj(show ?? true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Block,
				Anchor.Middle, 0, 0, 1, 1, 0, 1, z, alignment, id);
		}

		/// <summary>
		/// The only Div-style factory that takes opacity. Its alignment is always Middle.
		/// </summary>
		public static XObj DivFixed(U width = null, U height = null, Prop<bool> show = null, Anchor anchor = Anchor.Middle,
			double x = 0, double y = 0, double padL = 0, double padR = 0, double padT = 0, double padB = 0, int z = 1,
			double opacity = 1, string id = null) {
			return new XObj(show ?? true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Fixed,
				anchor, x, y, 1, 1, 0, opacity, z, Anchor.Middle, id);
		}

		/// <summary>
		/// Same defaults as Div, plus spacing, for an XHDiv. Bar uses this kind of container to
		/// hold a bar's left, center and right images.
		/// </summary>
		public static XHDiv HDiv(U width = null, U height = null, Prop<bool> show = null, double padL = 0, double padR = 0,
			double padT = 0, double padB = 0, double spacing = 0, Anchor alignment = Anchor.Middle, int z = 1,
			string id = null) {
			return new XHDiv(show ?? true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Block,
				Anchor.Middle, 0, 0, 1, 1, 0, 1, z, alignment, spacing, id);
		}

		/// <summary>
		/// Takes no id, so the element always gets a null id. Its alignment parameter comes after
		/// z, not before anchor.
		/// </summary>
		public static XHDiv HDivFixed(U width = null, U height = null, Prop<bool> show = null, double padL = 0,
			double padR = 0, double padT = 0, double padB = 0, double spacing = 0, Anchor anchor = Anchor.Middle,
			double x = 0, double y = 0, int z = 1, Anchor alignment = Anchor.Middle) {
			return new XHDiv(show ?? true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Fixed,
				anchor, x, y, 1, 1, 0, 1, z, alignment, spacing, null);
		}

		/// <summary>
		/// A non-null padding object replaces all four pad arguments, even explicit ones. For
		/// example, padL 5 with a padding whose Left is 0 gives 0. Among the Div factories, this is
		/// the only one that forwards scaleX and scaleY.
		/// </summary>
		public static XVDiv VDiv(U width = null, U height = null, Prop<bool> show = null, double padL = 0, double padR = 0,
			double padT = 0, double padB = 0, double spacing = 0, Anchor alignment = Anchor.Middle, double scaleX = 1,
			double scaleY = 1, int z = 1, string id = null, Padding padding = null) {
			if (padding != null) {
				padL = padding.Left;
				padR = padding.Right;
				padT = padding.Top;
				padB = padding.Bottom;
			}
			return new XVDiv(show ?? true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Block,
				Anchor.Middle, 0, 0, scaleX, scaleY, 0, 1, z, alignment, spacing, id);
		}

		public static XVDiv VDivFixed(U width = null, U height = null, Prop<bool> show = null, double padL = 0,
			double padR = 0, double padT = 0, double padB = 0, double spacing = 0, Anchor anchor = Anchor.Middle,
			double x = 0, double y = 0, Anchor alignment = Anchor.Middle, int z = 1, string id = null) {
			return new XVDiv(show ?? true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Fixed,
				anchor, x, y, 1, 1, 0, 1, z, alignment, spacing, id);
		}

		/// <summary>
		/// Every size and spacing argument is required, show is always true and z always 1. A null
		/// width or height still falls back to U.Content. nCols and the child size childW by childH
		/// go to XGrid.
		/// </summary>
		public static XGrid GridDiv(U width, U height, int nCols, double childW, double childH, double padL, double padR,
			double padT, double padB, double spacingX, double spacingY, Anchor alignment = Anchor.Middle) {
			return new XGrid(true, width ?? U.Content, height ?? U.Content, padL, padR, padT, padB, Layout.Block,
				Anchor.Middle, 0, 0, 1, 1, 0, 1, 1, alignment, nCols, spacingX, spacingY, childW, childH, null);
		}

		// The mask clips, the scroll inside it moves the content; children go to the scroll (XDelegate).
		public static XMask ScrollBox(U width = null, U height = null, Anchor alignment = Anchor.Middle) {
			// The mask fills its parent by default, and the scroll below fills the mask. The
			// visible window is therefore the mask's size.
			var mask = new XMask(true, width ?? U.Parent, height ?? U.Parent, 0, 0, 0, 0, Layout.Block, Anchor.Middle, 0,
				0, 1, 1, 0, 1, 1, Anchor.Middle, "[ScrollBox]");
			var scroll = new XScroll(true, U.Parent, U.Parent, 0, 0, 0, 0, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1,
				1, alignment, "[Scroll]");
			// The scroll is clipped by the mask first, then added to it as a child, then set as
			// its delegate. The caller receives the mask, so outside code sizes and places the
			// clipping window.
			scroll.MaskWith(mask);
			mask.Add(scroll);
			mask.SetDelegate(scroll);
			return mask;
		}

		/// <summary>
		/// id.Get() is read once here to name the element, and the Prop itself is passed along too.
		/// Size is U.Default, with no padding.
		/// </summary>
		public static XImg Img(Prop<string> id, Prop<bool> show = null, int z = 1) {
			return new XImg(show ?? true, U.Default, U.Default, 0, 0, 0, 0, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1,
				z, Anchor.Middle, id.Get(), id, ImageMode.Simple);
		}

		/// <summary>
		/// A given name replaces the id.Get() name. Unlike Img, this factory exposes size, padding,
		/// scale and angle.
		/// </summary>
		public static XImg ImgFixed(Prop<string> id, Prop<bool> show = null, U width = null, U height = null,
			double padL = 0, double padR = 0, double padT = 0, double padB = 0, Anchor anchor = Anchor.Middle,
			Anchor alignment = Anchor.Middle, double x = 0, double y = 0, double scaleX = 1, double scaleY = 1,
			double angle = 0, int z = 1, string name = null) {
			return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB, Layout.Fixed,
				anchor, x, y, scaleX, scaleY, angle, 1, z, alignment, name ?? id.Get(), id, ImageMode.Simple);
		}

		/// <summary>
		/// Bar gives one of these U.Parent width, so the sliced center stretches between the left
		/// and right images.
		/// </summary>
		public static XImg ImgSliced(Prop<string> id, Prop<bool> show = null, U width = null, U height = null,
			double padL = 0, double padR = 0, double padT = 0, double padB = 0, Anchor alignment = Anchor.Middle,
			int z = 1, string name = null) {
			return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB, Layout.Block,
				Anchor.Middle, 0, 0, 1, 1, 0, 1, z, alignment, name ?? id.Get(), id, ImageMode.Sliced);
		}

		public static XImg ImgSlicedFixed(Prop<string> id, Prop<bool> show = null, U width = null, U height = null,
			double padL = 0, double padR = 0, double padT = 0, double padB = 0, Anchor anchor = Anchor.Middle,
			double x = 0, double y = 0, int z = 1) {
			return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB, Layout.Fixed,
				anchor, x, y, 1, 1, 0, 1, z, Anchor.Middle, id.Get(), id, ImageMode.Sliced);
		}

		/// <summary>
		/// The only factory that builds a Tiled image. It has no padding.
		/// </summary>
		public static XImg ImgTiledFixed(Prop<string> id, Prop<bool> show = null, U width = null, U height = null,
			Anchor anchor = Anchor.Middle, double x = 0, double y = 0, double angle = 0, int z = 1, string name = null) {
			return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, 0, 0, 0, 0, Layout.Fixed, anchor, x, y,
				1, 1, angle, 1, z, Anchor.Middle, name ?? id.Get(), id, ImageMode.Tiled);
		}

		/// <summary>
		/// Like show, a null enabled becomes true. Both go to XBtn together with the click handler
		/// and the animate flag.
		/// </summary>
		public static XBtn Btn(Prop<string> id, UnityAction handler, Prop<bool> show = null, Prop<bool> enabled = null,
			double padL = 0, double padR = 0, double padT = 0, double padB = 0, Anchor alignment = Anchor.Middle,
			int z = 1, string name = null, bool animate = true) {
			return new XBtn(show ?? true, U.Default, U.Default, padL, padR, padT, padB, Layout.Block, Anchor.Middle, 0, 0,
				1, 1, 0, 1, z, alignment, name ?? id.Get(), id, ImageMode.Simple, handler, enabled ?? true, animate);
		}

		public static XBtn BtnFixed(Prop<string> id, UnityAction handler, Prop<bool> show = null, U width = null,
			U height = null, Prop<bool> enabled = null, Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
			int z = 1, string name = null, bool animate = true) {
			return new XBtn(show ?? true, width ?? U.Default, height ?? U.Default, 0, 0, 0, 0, Layout.Fixed, anchor, x, y,
				1, 1, 0, 1, z, Anchor.Middle, name ?? id.Get(), id, ImageMode.Simple, handler, enabled ?? true, animate);
		}

		/// <summary>
		/// The only button factory that forwards scale and opacity. It uses Sliced mode in block
		/// layout.
		/// </summary>
		public static XBtn BtnSliced(Prop<string> id, UnityAction handler, Prop<bool> show = null,
			Prop<bool> enabled = null, U width = null, U height = null, double padL = 0, double padR = 0,
			double padT = 0, double padB = 0, Anchor alignment = Anchor.Middle, double scaleX = 1, double scaleY = 1,
			double opacity = 1, int z = 1, string name = null, bool animate = true) {
			return new XBtn(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB, Layout.Block,
				Anchor.Middle, 0, 0, scaleX, scaleY, 0, opacity, z, alignment, name ?? id.Get(), id, ImageMode.Sliced,
				handler, enabled ?? true, animate);
		}

		/// <summary>
		/// No size or padding is passed, only the AniConfig. The id string fills both trailing name
		/// arguments.
		/// </summary>
		public static XAni AniFixed(string id, AniConfig config, Anchor anchor = Anchor.Middle, double x = 0,
			double y = 0, int z = 1) {
			return new XAni(true, config, Layout.Fixed, anchor, x, y, 1, 1, 0, 1, z, id, id);
		}

		/// <summary>
		/// ProgressBar and MiniPreloaderBar differ only in asset prefix. The mini bar always uses z
		/// 1.
		/// </summary>
		public static XObj ProgressBar(double width, Prop<double> value, int z = 1) {
			return Bar("ui.progressbar", width, value, z);
		}

		public static XObj MiniPreloaderBar(double width, Prop<double> value) {
			return Bar("splash.progressbar", width, value, 1);
		}

		// Empty bar below; the full bar above is cut to value * width by the mask.
		private static XObj Bar(string assetKey, double width, Prop<double> value, int z) {
			// value goes to the mask, which spans the full width anchored at LeftMiddle, 0, 0, so
			// the cut starts at the left edge. For example, width 200 and value 0.25 leave 50
			// units of the full bar visible.
			var mask = new XPbMask(value, true, width, U.Parent, 0, 0, 0, 0, Layout.Fixed, Anchor.LeftMiddle, 0, 0, 1, 1,
				0, 1, 1, Anchor.Middle, "[ProgressBar]");
			// Asset keys are prefix + ".full." or ".clear." + left, center or right. Only the
			// center piece is sliced to the row's width.
			var full = HDivFixed(width, null, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
				Img(assetKey + ".full.left"),
				ImgSliced(assetKey + ".full.center", null, U.Parent),
				Img(assetKey + ".full.right")
			];
			// As in ScrollBox, the row is tied to the mask's clipping before mask[full] adds it as
			// a child.
			full.MaskWith(mask);
			// z applies to this outer Div. Its indexer adds the clear row first, then the mask
			// holding the full row. The mask is Fixed, so it is placed by anchor rather than after
			// the clear row.
			return Div(width, null, null, 0, 0, 0, 0, Anchor.Middle, z)[
				HDiv(U.Parent)[
					Img(assetKey + ".clear.left"),
					ImgSliced(assetKey + ".clear.center", null, U.Parent),
					Img(assetKey + ".clear.right")
				],
				mask[full]
			];
		}
	}
}
