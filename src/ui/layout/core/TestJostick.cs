/*
 * Turns mouse drags into a four-way direction. While subscribed by Start, each Ticker tick records
 * in world coordinates where the press began and where the pointer is now. Once the drag is long
 * enough, it is reduced to right, left, up or down. CurrentDirection resets to zero whenever no
 * button is held.
 */
using System;
using ui.scene;
using UnityEngine;

namespace ui.layout.core {
    public static class TestJostick {
        private static Vector2 pointA;
        private static Vector2 pointB;
        private static Transform circle;
        private static Transform outerCircle;

        /// <summary>
        /// Each call adds another subscription, so calling it twice makes Listen run twice per
        /// tick; Stop removes one subscription.
        /// </summary>
        public static void Start() {
            Ticker.OnTick += Listen;
        }

        public static void Stop() {
            Ticker.OnTick -= Listen;
        }
            
        private static bool _touchStart = false;
        private static Vector2 _currentDirection = Vector2.zero;

        public static Vector2 CurrentDirection => _currentDirection;
        
        private static void Listen() {
            if (Input.GetMouseButtonDown(0)) {
                pointA = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z));
            }

            if (Input.GetMouseButton(0)) {
                _touchStart = true;
                pointB = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z));
            } else {
                _touchStart = false;
                _currentDirection = Vector2.zero;
            }

            FixedUpdate();
        }
        
        private static void FixedUpdate() {
            if (_touchStart) {
                var x = (pointB.x - pointA.x);
                var y = (pointB.y - pointA.y);

                // Drags with |dx| + |dy| under 70 world units leave the previous direction in
                // place. Example: dx 50 and dy 30 sum to 80, and with the horizontal part larger
                // the result is right; equal parts pick the vertical axis.
                if ((Math.Abs(x) + Math.Abs(y)) < 70)
                    return;
                
                if (Mathf.Abs(x) > Mathf.Abs(y)) {
                    _currentDirection = x > 0 ? Vector2.right : Vector2.left;
                } else {
                    _currentDirection = y > 0 ? Vector2.up : Vector2.down;
                }
            }
        }
    }
}
