/*
 * Stays unfinished until Complete is called, then finishes on its next tick.
 */
using coregame.renderer.maneuver.storage;

namespace coregame.renderer.maneuver.raw {
    public class CompleteableManeuver : Maneuver, ICompletable  {
        bool _done;
        public void Complete() { _done = true; }
        protected override bool Execute() { return _done; }
    }
}
