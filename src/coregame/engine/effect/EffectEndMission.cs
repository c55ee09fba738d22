/*
 * A data-free UI effect that KinoManager's end-mission action passes to ShowEffect.
 */
namespace coregame.engine.effect {
  public class EffectEndMission : UiEffect {
    public EffectEndMission() {
    }
  }
}
