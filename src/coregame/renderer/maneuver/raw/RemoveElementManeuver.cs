/*
 * Destroys an element when reached and finishes in the same tick, so the steps that follow start
 * immediately.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw {
    public class RemoveElementManeuver : Maneuver {
        private readonly XObj _element;
        public RemoveElementManeuver(XObj element) { _element = element; }
        protected override bool Execute() { 
            _element.Destroy();
            return true; 
        }
    }
}
