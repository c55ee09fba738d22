/*
 * A UI effect carrying only an asset key, fixed at construction.
 */
using coregame.engine.effect;

namespace coregame.engine.effect {
  public class AniEffect : UiEffect {
    public readonly string AssetKey;

    public AniEffect(string assetKey) {
      AssetKey = assetKey;
    }
  }
}
