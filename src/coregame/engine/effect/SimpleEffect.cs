/*
 * A UI effect that carries only an EffectType value, fixed at construction.
 */
namespace coregame.engine.effect {
  public class SimpleEffect : UiEffect {
    public readonly EffectType type;

    public SimpleEffect(EffectType type) {
      this.type = type;
    }
  }
}
