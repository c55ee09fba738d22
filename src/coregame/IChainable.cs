/*
 * Composes steps: Then runs one after another, Fork starts several together, and the When methods
 * wait for all, any or some branches.
 */
using coregame.renderer.maneuver.storage;

namespace coregame {
    public interface IChainable {
        IChainable Fork(params IChainable[] others);
        IChainable Then(IChainable other);
        IChainable WhenAll(params IChainable[] others);
        IChainable WhenAny(params IChainable[] others);
        IChainable WhenSome(int count, params IChainable[] others);
    }
}
