/*
 * An executable ticks with a time and a storage that accepts further executables.
 */
namespace coregame.renderer.maneuver.storage {
    public interface IExecutable {
        bool Tick(double time, IManeuverStorage storage);
    }

    public interface IManeuverStorage {
        void Add(IExecutable child);
    }

    public interface ICompletable {
        void Complete();
    }
}
