/*
 * A data-free UI effect that KinoManager's swipe action passes to ShowEffect.
 */
namespace coregame.engine.effect {
  public class HandSwipe : UiEffect {
    public HandSwipe() {
    }
  }
}
