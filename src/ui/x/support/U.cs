/*
 * Represents a layout size that is either a numeric value or one of three symbolic modes: Parent,
 * Content or Default.
 */
using System;
using ui.resolution;


namespace ui.x.support
{
    public class U
    {
        /// <summary>
        /// Mode 0 is numeric; modes 1, 2 and 3 are Parent, Content and Default, matching the checks
        /// and ToString below.
        /// </summary>
        private U(double value, int mode = 0)
        {
            _value = value;
            _mode = mode;
        }

        public int GetMode()
        {
            return _mode;
        }

        public override string ToString()
        {
            switch (_mode)
            {
                case 0: return "{" + _value + "}";
                case 1: return "Parent";
                case 2: return "Content";
                case 3: return "Default";
                default: return string.Empty; // SHOULD BE NEVER USED
            }
        }

        public bool IsNumeric()
        {
            return _mode == 0;
        }

        public bool IsParent()
        {
            return _mode == 1;
        }

        public bool IsContent()
        {
            return _mode == 2;
        }

        public bool IsDefault()
        {
            return _mode == 3;
        }

        public static U Parent = new U(0.0, 1);
        public static U Content = new U(0.0, 2);
        public static U Default = new U(0.0, 3);
        public static U Z0 = new U(0.0);
        public static U P40 = new U(40.0);
        public static U P70 = new U(70.0);
        public static U P200 = new U(200.0);

        public static U FromReal(double value)
        {
            // Divides a pixel value by the resolution factor; for example, 300 gives 300 at Hd or
            // Xhd, 200 at Xxhd and 150 at Xxxhd.
            switch (Ui.Resolution.CurrentResolution())
            {
                case ResolutionList.Hd:
                case ResolutionList.Xhd:
                    return new U(value);
                case ResolutionList.Xxhd:
                    return new U(value / 1.5);
                case ResolutionList.Xxxhd:
                    return new U(value / 2.0);
            }

            // Any resolution not listed above throws here.
            throw new ArgumentOutOfRangeException();
        }

        public static implicit operator U(double value)
        {
            return new U(value);
        }

        public static implicit operator double(U input)
        {
            // Symbolic modes convert to 0.0, so a Parent or Content size used as a number reads as
            // zero.
            return input._mode == 0 ? input._value : 0.0;
        }

        private readonly int _mode;
        private readonly double _value;
    }
}
