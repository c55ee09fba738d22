/*
 * Lazily creates one Resolution and derives a UI scale factor from its tier. That factor divides
 * the live screen size into UI units.
 */
namespace ui.resolution
{
    public class Ui
    {
        private static Resolution _resolution;
        public static Resolution Resolution => _resolution ?? (_resolution = new Resolution());

        /// <summary>
        /// For example, a width of 1200 is Xhd, so the scale is 2 and ScreenWidth is 600. A width
        /// of 1400 is Xxhd, giving 1400 / 1.5 ≈ 933.3.
        /// </summary>
        public static double ScreenWidth => UnityEngine.Screen.width / Scale;
        public static double ScreenHeight => UnityEngine.Screen.height / Scale;
        public static double Scale
        {
            get
            {
                if (Resolution.CurrentResolution() == ResolutionList.Hd)
                {
                    return 1;
                }
                // Hd maps to 1 and Xxhd maps to 1.5. Every remaining tier, here Xhd, falls through
                // to 2.
                return Resolution.CurrentResolution() == ResolutionList.Xxhd ? 1.5 : 2;
            }
        }
    }
}
