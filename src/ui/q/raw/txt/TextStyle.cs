/*
 * Bundles the settings for drawing text: font face, size and colour, plus an optional shadow,
 * outline and two-colour gradient. The struct's fields are readonly and set only by the
 * constructor, so a style is fixed once made and is copied by value. Effects left out get 0 or
 * default(Color), which in Unity is transparent black, and Gradient defaults to false.
 */
using ui.q.types;
using UnityEngine;

namespace ui.q.raw.txt
{
    public struct TextStyle
    {
        public readonly FontFace FontFace;
        public readonly double FontSize;
        public readonly Color Color;

        public readonly double Shadow;
        public readonly Color ShadowColor;

        public readonly double Outline;
        public readonly Color OutlineColor;

        public readonly bool Gradient;
        public readonly Color TopColor;
        public readonly Color BottomColor;

        public TextStyle(FontFace fontFace, double fontSize, Color color, double shadow = 0,
            Color shadowColor = default(Color), double outline = 0, Color outlineColor = default(Color),
            bool gradient = false, Color topColor = default(Color), Color bottomColor = default(Color))
        {
            FontFace = fontFace;
            FontSize = fontSize;
            Color = color;
            Shadow = shadow;
            ShadowColor = shadowColor;
            Outline = outline;
            OutlineColor = outlineColor;
            Gradient = gradient;
            TopColor = topColor;
            BottomColor = bottomColor;
        }
    }
}
