/*
 * Finishes once elapsed time exceeds the duration, or on the first tick after StopWaiting.
 */
namespace coregame.renderer.maneuver.raw {
    public class WaitManeuver : Maneuver {
        private readonly double _duration;
        private bool _flag;

        public WaitManeuver(double duration) { _duration = duration; }
        public void StopWaiting() { _flag = true; }
        protected override bool Execute() { return _flag || ElapsedTime > _duration; }
    }
}
