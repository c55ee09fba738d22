/*
 * An empty abstract base for every effect passed to the renderer's ShowEffect.
 */
namespace coregame.engine.effect {
  public abstract class UiEffect {}
}
