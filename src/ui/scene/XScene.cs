/*
 * Scene component whose only work is calling BaseProp.Tick every frame, without raising Ticker.
 */
using UnityEngine;
using ui.x.prop;

namespace ui.scene {
    public sealed class XScene : MonoBehaviour {
        private void Start() { }
        public void Update() {
            BaseProp.Tick();
        }
    }
}
