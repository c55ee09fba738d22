/*
 * Builds a tooltip popup: a nine-sliced popup-area image containing centred, accented multiline
 * text, placed vertically at the requested target Y. MWindow.Tooltip creates it and pushes it onto
 * the window stack.
 */
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {
    public class Tooltip : Popup {
        private readonly L _text;
        private readonly double _targetY;

        public Tooltip(L text, double targetY) : base(true) {
            _text = text;
            _targetY = targetY;
        }

        /// <summary>
        /// Width is U.Content unless that is null, in which case U.Parent is used. Height follows
        /// the content, so the panel grows with the text.
        /// </summary>
        protected override XObj MakeContent() => X.ImgSlicedFixed(
            "ui.area.popup", // texture
            true, //show
            U.Content ?? U.Parent, //width
            U.Content, //height
            12, //left
            12, //right
            12, //bottom
            12, //top
            Anchor.Middle, //pivot
            0, //x
            _targetY, //y
            1 //z
        ) [
            Txt.AccentMultilineCenter(_text)
        ];

        /// <summary>
        /// Returning false opts this popup out of the base Fade hook.
        /// </summary>
        protected override bool Fade() { return false; }
    }
}
