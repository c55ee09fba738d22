/*
 * Static shortcuts that build display objects with fixed defaults: images placed at tile positions
 * or at an anchor, attribute and type-id captions, and a single-loop animation.
 */
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.storage;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace coregame.renderer {
    public static class C {
        /// <summary>
        /// Tile coordinates are multiplied by Conf.TileSize, so tile (2, 3) is placed at pixel
        /// (288, 432), centered on that point.
        /// </summary>
        public static XObj ImgTiled(string assetKey, double x, double y, int zIndex) {
            return X.ImgFixed(
                assetKey, 
                true,
                null,
                null,
                0, 0, 0, 0,
                Anchor.Middle, 
                Anchor.Middle, 
                x * Conf.TileSize, 
                y * Conf.TileSize, 
                1.0, 1.0, 
                0, zIndex,
                null
            );
        }

        public static XObj ImgAnchored(string assetKey, Anchor anchor, int zIndex) {
            return X.ImgFixed(
                assetKey, 
                true,
                null,
                null,
                0, 0, 0, 0,
                anchor,
                Anchor.Middle, 
                0.0,
                0.0,
                1.0, 1.0, 
                0, zIndex,
                null
            );
        }

        public static XTxt AttrText(Prop<global::system.localization.L> text, int zIndex) {
            return Txt.CoreAttr(text, zIndex);
        }

        public static XTxt TypeIdText(string text, int zIndex) {
            // Shows raw untranslated text in the damage caption style at offset 0, 0.
            return Txt.CoreDamage(global::system.localization.L.OfTextUntranslated(text), 0, 0, zIndex);
        }

        /// <summary>
        /// Uses z 1400, one below the 1401 that DamageText gives its captions.
        /// </summary>
        public static XObj Ani(string assetKey, double fps, double tileX, double tileY) {
            return X.AniFixed(
                assetKey,
                new AniConfig(fps, AniMode.SingleLoop), 
                Anchor.Middle, 
                tileX * Conf.TileSize, tileY * Conf.TileSize, 
                z: 1400
            );
        }
    }
}
