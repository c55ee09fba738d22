/*
 * A typed set of font faces. Each instance wraps one asset path string, which ToString returns.
 */
namespace ui.q.types
{
    public class FontFace
    {
        public readonly string Asset;

        /// <summary>
        /// Because the constructor is private, the only instances are the three static fields
        /// declared below.
        /// </summary>
        private FontFace(string asset)
        {
            Asset = asset;
        } 

        public override string ToString()
        {
            return Asset;
        }

        public static FontFace Calibri = new FontFace("Font/calibri-normal");
        public static FontFace CalibriBold = new FontFace("Font/calibri-bold");
        public static FontFace Cartonsix = new FontFace("Font/cartonsix-ru");
    }
}
