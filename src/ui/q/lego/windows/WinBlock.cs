/*
 * Makes layout filler elements for windows: a parent-wide horizontal row whose padX becomes child
 * spacing, a square spacer of the given size, and a spacer filling the parent in both directions.
 */
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.q.lego.windows
{
    public static class WinBlock
    {
        public static XObj Horizontal(double padX = 0, Anchor alignment = Anchor.Middle)
        {
            return X.HDiv(width: U.Parent, spacing: padX, alignment: alignment);
        }

        public static XObj Spacer(double value)
        {
            return X.Div(width: value, height: value);
        }

        public static XObj FillSpacer()
        {
            return X.Div(width: U.Parent, height: U.Parent);
        }
    }
}
