// Stand-in for TextMesh Pro's text component and its types (TMPro): TextMeshProUGUI, TMP_FontAsset, VertexGradient,
// TextAlignmentOptions, TextOverflowModes, ShaderUtilities. Nothing is drawn. preferredWidth and preferredHeight are
// estimated: a character is 0.5 * fontSize wide, a line 1.2 * fontSize high; preferredWidth is the longest line
// unwrapped, preferredHeight counts the lines wrapped (at spaces, or inside a word longer than a line) at the width
// of the rectTransform's sizeDelta (no wrapping while it is 0).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		Bottom,
		Capline,
		CaplineLeft,
		CaplineRight,
		Midline,
		MidlineLeft,
		MidlineGeoAligned
	}

	public enum TextOverflowModes
	{
		Overflow,
		Ellipsis
	}

	public class TMP_FontAsset : UnityEngine.Object
	{
	}

	public struct VertexGradient
	{
		public Color topLeft;
		public Color topRight;
		public Color bottomLeft;
		public Color bottomRight;

		public VertexGradient(Color topLeft, Color topRight, Color bottomLeft, Color bottomRight)
		{
			this.topLeft = topLeft;
			this.topRight = topRight;
			this.bottomLeft = bottomLeft;
			this.bottomRight = bottomRight;
		}
	}

	public static class ShaderUtilities
	{
		public static readonly int ID_UnderlayColor = 1;
		public static readonly int ID_UnderlayOffsetY = 2;
		public static readonly int ID_FaceDilate = 3;
	}

	public class TextMeshProUGUI : MaskableGraphic
	{
		public string text { get; set; }

		public TMP_FontAsset font { get; set; }

		public Material fontMaterial { get; set; }

		public float fontSize { get; set; } = 36;

		public bool enableVertexGradient { get; set; }

		public VertexGradient colorGradient { get; set; }

		public TextAlignmentOptions alignment { get; set; }

		public Color outlineColor { get; set; }

		public float outlineWidth { get; set; }

		public TextOverflowModes overflowMode { get; set; }

		public float preferredWidth {
			get {
				var longest = 0;
				foreach (var line in Lines()) {
					longest = Math.Max(longest, line.Length);
				}
				return longest * CharWidth;
			}
		}

		public float preferredHeight {
			get {
				var width = rectTransform.sizeDelta.x;
				var perLine = width > 0 ? Math.Max(1, (int) (width / CharWidth)) : int.MaxValue;
				var lines = 0;
				foreach (var line in Lines()) {
					lines += WrappedLines(line, perLine);
				}
				return lines * 1.2f * fontSize;
			}
		}

		public void UpdateFontAsset()
		{
		}

		float CharWidth {
			get { return 0.5f * fontSize; }
		}

		string[] Lines()
		{
			return string.IsNullOrEmpty(text) ? new string[0] : text.Split('\n');
		}

		static int WrappedLines(string line, int perLine)
		{
			var lines = 1;
			var column = 0;
			foreach (var word in line.Split(' ')) {
				var length = word.Length;
				if (column > 0 && column + 1 + length <= perLine) {
					column += 1 + length;
					continue;
				}
				if (column > 0) {
					lines++;
				}
				while (length > perLine) {
					lines++;
					length -= perLine;
				}
				column = length;
			}
			return lines;
		}
	}
}
