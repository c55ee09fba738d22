/*
 * A data-free UI effect that KinoManager passes to ShowEffect for an arrow action.
 */
namespace coregame.engine.effect {
  public class CompleteArrow : UiEffect {
    public CompleteArrow() {
    }
  }
}
