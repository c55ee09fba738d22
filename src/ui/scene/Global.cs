/*
 * Keeps one Global component as a static instance. The first one to run Init is stored, and any
 * later one destroys its own GameObject.
 */
using UnityEngine;

namespace ui.scene {
    public class Global : MonoBehaviour {
        private static Global _instance;

        /// <summary>
        /// This is null until some Global has run Init.
        /// </summary>
        public static Global Instance {
            get { return _instance; }
        }

        void Awake() {
            Init();
        }

        public void Init() {
            if (_instance == null) {
                _instance = this;
            } else if (_instance != this) {
                Destroy(gameObject);
            }
        }
    }
}
