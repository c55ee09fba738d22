/*
 * Immutable four-sided spacing in doubles, built only through the factory A because the
 * constructor is private.
 */
namespace ui.x.support
{
    public class Padding
    {
        public readonly double Left;
        public readonly double Right;
        public readonly double Top;
        public readonly double Bottom;

        private Padding(double left, double right, double top, double bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        /// <summary>
        /// Arguments run left, right, top, bottom, with no range check.
        /// </summary>
        public static Padding A(double left, double right, double top, double bottom)
        {
            return new Padding(left, right, top, bottom);
        }
    }
}
