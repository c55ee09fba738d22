/*
 * Runs an action once when reached and finishes in the same tick.
 */
using System;

namespace coregame.renderer.maneuver.raw {
    public class LambdaManeuver : Maneuver {
        private readonly Action _action;
        public LambdaManeuver(Action action) { _action = action; }
        protected override bool Execute() { 
            _action.Invoke();
            return true; 
        }
    }
}
