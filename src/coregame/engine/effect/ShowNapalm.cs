/*
 * A data-free UI effect; only its type sets it apart from other effects.
 */
namespace coregame.engine.effect {
  public class ShowNapalm : UiEffect {
    public ShowNapalm() {
    }
  }
}
