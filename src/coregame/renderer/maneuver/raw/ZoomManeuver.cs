/*
 * Steps an integer zoom level by 20 each tick toward a target of 500 or 1000. It applies exp(1.38
 * × (level/1000 − 1)) to the controller: 1000 gives 1.0 and 500 about 0.5, 25 ticks apart. Execute
 * returns false on every tick, so it never reports completion.
 */
using System;

namespace coregame.renderer.maneuver.raw {
    public class ZoomManeuver : Maneuver {
        private readonly FieldController _controller;

        private int _targetZoom = 1000;
        private int _zoom = 1000;

        public ZoomManeuver(FieldController controller) {
            _controller = controller;
        }

        protected override void Init() { }

        public void ToggleZoom() {
            if (_targetZoom == 1000) _targetZoom = 500;
            else _targetZoom = 1000;
        }
        
        public void ZoomOut(){
            _targetZoom = 500;
        }
        
        public void ZoomToNormal(){
            _targetZoom = 1000;
        }

        protected override bool Execute() {
            if (_zoom == _targetZoom) return false;

            _zoom += _targetZoom > _zoom ? 20 : -20;
            _controller.SetZoom(Math.Exp(1.38 * (_zoom * 0.001 - 1.0)));
            return false;
        }
    }
}
