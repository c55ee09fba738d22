/*
 * Static factory methods that each return a new XTxt built from a Prop<L>, fixing a TxtPreset, a
 * width and height pair and, where given, alignment, layout mode, x and y offset, z and a final
 * flag. No state is shared between calls. Optional U parameters fall back through ?? to U.Parent
 * for width and U.Default for height, so passing null gives the same result as leaving the
 * argument out. Factories differ only in the constant arguments they pass, and changing a preset
 * or size here changes every caller of that factory.
 */
using TMPro;
using ui.q.raw.txt;
using ui.q.types;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using system.localization;
using utils.lang;

namespace ui.x {
	public static class Txt {
		/// <summary>
		/// Unlike HeaderMissionGoal and HeaderPlayerLvl, this one uses U.Parent width, CaplineRight
		/// alignment, and passes Layout.Block with offset 0,0 and z 1 explicitly.
		/// </summary>
		public static XTxt Header(Prop<L> text) {
			return new XTxt(text, U.Parent, 40u, TxtPreset.Header, TextAlignmentOptions.CaplineRight, Layout.Block, 0, 0, 1);
		}

		public static XTxt HeaderMissionGoal(Prop<L> text) {
			return new XTxt(text, U.Default, 40u, TxtPreset.Header, TextAlignmentOptions.Capline, Layout.Block);
		}

		public static XTxt HeaderPlayerLvl(Prop<L> text) {
			return new XTxt(text, U.Default, 40u, TxtPreset.HeaderPlayerLvl, TextAlignmentOptions.Capline,
				Layout.Block);
		}

		public static XTxt WindowTitle(Prop<L> text) {
			return new XTxt(text, U.Parent, 60u, TxtPreset.WindowTitle, TextAlignmentOptions.Capline, Layout.Block);
		}

		/// <summary>
		/// Both sizes are required. The width parameter fills the second XTxt argument and height
		/// the third, whatever order the parameters are declared in, so positional callers pass
		/// height first.
		/// </summary>
		public static XTxt AccentMultiline(Prop<L> text, U height, U width) {
			return new XTxt(text, width, height, TxtPreset.Accent, TextAlignmentOptions.MidlineLeft);
		}

		/// <summary>
		/// Null sizes take the defaults: AccentMultilineCenter(t) gives U.Parent width, U.Default
		/// height and Midline alignment.
		/// </summary>
		public static XTxt AccentMultilineCenter(Prop<L> text, U height = null, U width = null) {
			return new XTxt(text, width ?? U.Parent, height ?? U.Default, TxtPreset.Accent, TextAlignmentOptions.Midline);
		}

		public static XTxt AccentMultilineGeoAligned(Prop<L> text, U height, U width) {
			return new XTxt(text, width, height, TxtPreset.Accent, TextAlignmentOptions.MidlineGeoAligned);
		}

		/// <summary>
		/// Single-line variants like this pass no alignment argument, so XTxt's own default
		/// applies, with U.Default width and 28 height.
		/// </summary>
		public static XTxt Tab(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.Tab);
		}

		public static XTxt Accent(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.Accent);
		}

		/// <summary>
		/// AccentLeft, AccentCenter and AccentRight share the Accent preset, 28 height and a width
		/// defaulting to U.Parent. They differ only in alignment, and AccentCenter leaves it to the
		/// default.
		/// </summary>
		public static XTxt AccentLeft(Prop<L> text, U width = null) {
			return new XTxt(text, width ?? U.Parent, 28u, TxtPreset.Accent, TextAlignmentOptions.CaplineLeft);
		}

		public static XTxt AccentCenter(Prop<L> text, U width = null) {
			return new XTxt(text, width ?? U.Parent, 28u, TxtPreset.Accent);
		}

		public static XTxt AccentRight(Prop<L> text, U width = null) {
			return new XTxt(text, width ?? U.Parent, 28u, TxtPreset.Accent, TextAlignmentOptions.CaplineRight);
		}

		public static XTxt Normal(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.Normal);
		}

		public static XTxt NormalMultiline(Prop<L> text, U width = null, U height = null) {
			return new XTxt(text, width ?? U.Parent, height ?? U.Default, TxtPreset.Normal, TextAlignmentOptions.MidlineLeft);
		}

		/// <summary>
		/// Same sizes and alignment as NormalMultiline, but it spells out Layout.Block, offset 0,0,
		/// z 1 and a trailing true. It is the only factory here that passes that tenth argument.
		/// </summary>
		public static XTxt NormalMultilineEllipsis(Prop<L> text, U width = null, U height = null) {
			return new XTxt(text, width ?? U.Parent, height ?? U.Default, TxtPreset.Normal, TextAlignmentOptions.MidlineLeft, Layout.Block, 0, 0, 1, true);
		}

		public static XTxt NormalMultilineCenter(Prop<L> text, U width = null, U height = null) {
			return new XTxt(text, width ?? U.Parent, height ?? U.Default, TxtPreset.Normal, TextAlignmentOptions.Midline);
		}

		public static XTxt NormalLeft(Prop<L> text, U width = null) {
			return new XTxt(text, width ?? U.Parent, 28u, TxtPreset.Normal, TextAlignmentOptions.CaplineLeft);
		}

		public static XTxt NormalRight(Prop<L> text, U width = null) {
			return new XTxt(text, width ?? U.Parent, 28u, TxtPreset.Normal, TextAlignmentOptions.CaplineRight);
		}

		/// <summary>
		/// The victory and defeat variants use a height of 56, twice the 28 most single-line
		/// factories use.
		/// </summary>
		public static XTxt AhoyVictory(Prop<L> text) {
			return new XTxt(text, U.Default, 56u, TxtPreset.AhoyVictory);
		}

		public static XTxt AhoyDefeat(Prop<L> text) {
			return new XTxt(text, U.Default, 56u, TxtPreset.AhoyDefeat);
		}

		public static XTxt AhoyYellow(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.AhoyYellow);
		}

		public static XTxt AhoyYellowRight(Prop<L> text) {
			return new XTxt(text, U.Parent, 28u, TxtPreset.AhoyYellow, TextAlignmentOptions.CaplineRight);
		}

		/// <summary>
		/// Takes no sizes: it uses U.Parent width and U.Default height. AhoyNormalMultiline, by
		/// contrast, requires both from the caller.
		/// </summary>
		public static XTxt AhoyYellowMultiline(Prop<L> text) {
			return new XTxt(text, U.Parent, U.Default, TxtPreset.AhoyYellow);
		}

		public static XTxt AhoyAccent(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.AhoyAccent);
		}

		public static XTxt AhoyNormal(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.AhoyNormal);
		}

		/// <summary>
		/// Bottom alignment, unlike the other Ahoy single-line variants, which keep the default
		/// alignment.
		/// </summary>
		public static XTxt AhoySmall(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.AhoySmall, TextAlignmentOptions.Bottom);
		}

		public static XTxt AhoyNormalMultiline(Prop<L> text, U width, U height) {
			return new XTxt(text, width, height, TxtPreset.AhoyNormal, TextAlignmentOptions.MidlineLeft);
		}

		public static XTxt BtnGreen(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.BtnGreen);
		}

		public static XTxt BtnBlue(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.BtnBlue);
		}

		public static XTxt BtnDisabled(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.BtnDisabled);
		}

		public static XTxt MapText(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.MapText);
		}

		public static XTxt SkillAmount(Prop<L> text) {
			return new XTxt(text, U.Default, 28u, TxtPreset.SkillAmount);
		}

		public static XTxt Comment(Prop<L> text) {
			return new XTxt(text, U.Parent, U.Default, TxtPreset.Comment, TextAlignmentOptions.MidlineLeft);
		}

		/// <summary>
		/// z defaults to 1, the same value Header, CollectionLevel and SpinnerText pass; other
		/// arguments match a Block-layout factory at offset 0,0.
		/// </summary>
		public static XTxt CoreAttr(Prop<L> text, int z = 1) {
			return new XTxt(text, U.Default, 28u, TxtPreset.CoreAttr, TextAlignmentOptions.Capline, Layout.Block, 0, 0,
				z);
		}

		/// <summary>
		/// The four Core damage, crit, health and dodge factories switch to Layout.Fixed and pass
		/// the caller's x, y and z straight through, all with Capline alignment and 28 height.
		/// </summary>
		public static XTxt CoreDamage(Prop<L> text, double x, double y, int z) {
			return new XTxt(text, U.Default, 28u, TxtPreset.CoreDamage, TextAlignmentOptions.Capline, Layout.Fixed, x,
				y,
				z);
		}

		public static XTxt CoreCritDamage(Prop<L> text, double x, double y, int z) {
			return new XTxt(text, U.Default, 28u, TxtPreset.CoreCritDamage, TextAlignmentOptions.Capline, Layout.Fixed,
				x, y,
				z);
		}

		public static XTxt CoreHealth(Prop<L> text, double x, double y, int z) {
			return new XTxt(text, U.Default, 28u, TxtPreset.CoreHealth, TextAlignmentOptions.Capline, Layout.Fixed, x, y,
				z);
		}

		public static XTxt CoreDodge(Prop<L> text, double x, double y, int z) {
			return new XTxt(text, U.Default, 28u, TxtPreset.CoreDodge, TextAlignmentOptions.Capline, Layout.Fixed, x, y,
				z);
		}

		public static XTxt Preloader(Prop<L> text, int z = 1) {
			return new XTxt(text, U.Default, 28u, TxtPreset.Preloader, TextAlignmentOptions.Capline, Layout.Block, 0, 0,
				z);
		}

		/// <summary>
		/// Smallest height in this class, 14, with Capline alignment and the remaining arguments
		/// left to XTxt's defaults.
		/// </summary>
		public static XTxt Version(Prop<L> text) {
			return new XTxt(text, U.Default, 14u, TxtPreset.Version, TextAlignmentOptions.Capline);
		}

		public static XTxt CollectionLevel(Prop<L> text) {
			return new XTxt(text, U.Default, 20u, TxtPreset.CollectionLevel, TextAlignmentOptions.Capline,
				Layout.Block, 0, 0, 1);
		}

		public static XTxt SpinnerText(Prop<L> text) {
			return new XTxt(text, U.Default, 24u, TxtPreset.SpinnerText, TextAlignmentOptions.Capline, Layout.Block, 0,
				0, 1);
		}
	}
}
