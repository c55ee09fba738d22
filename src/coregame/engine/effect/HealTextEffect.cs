/*
 * A UI effect carrying a single integer value, fixed at construction.
 */
namespace coregame.engine.effect {
  public class HealTextEffect : UiEffect {
    public readonly int Value;

    public HealTextEffect(int value) {
      Value = value;
    }
  }
}
