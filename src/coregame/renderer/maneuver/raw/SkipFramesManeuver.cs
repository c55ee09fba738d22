/*
 * Waits a set number of ticks: with 2, ticks leave 1, 0, -1 and it finishes on the third.
 */
namespace coregame.renderer.maneuver.raw {
    public class SkipFramesManeuver : Maneuver {
        private int _numFrames;
        public SkipFramesManeuver(int numFrames) { _numFrames = numFrames; }
        protected override bool Execute() {
            _numFrames--;
            return (_numFrames < 0);
        }
    }
}
