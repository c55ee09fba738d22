/*
 * A set of size variants, each holding a suffix string. The constructor is private, so only this
 * class creates instances, and it creates four.
 */
namespace state.assetkey {
    public class AssetSize {
        public readonly string Suffix;

        AssetSize(string suffix) {
            Suffix = suffix;
        }

        public static AssetSize Normal = new AssetSize("normal");
        public static AssetSize Small = new AssetSize("small");
        public static AssetSize Smaller = new AssetSize("smaller");
        public static AssetSize Tiny = new AssetSize("tiny");
    }
}
