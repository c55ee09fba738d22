/*
 * Base for items that sit on a tile, adding only an asset key read from config.
 */
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
    public abstract class StaticItem : MapObject {
        public readonly string AssetKey;

        public StaticItem(JSONNode config) : base(config) {
            AssetKey = config["assetKey"].Value;
        }
    }
}
