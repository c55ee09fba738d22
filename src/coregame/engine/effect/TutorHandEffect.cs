/*
 * A UI effect with one flag: KinoManager sets it true to show the hand and false to hide it.
 */
namespace coregame.engine.effect {
  public class TutorHandEffect : UiEffect {
    public readonly bool Show;

    public TutorHandEffect(bool show) {
      Show = show;
    }
  }
}
