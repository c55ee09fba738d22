/*
 * Raises OnTick for every subscriber each time GameScene.Update calls SceneTick.
 */
using System;

namespace ui.scene {
    public static class Ticker {
        /// <summary>
        /// It starts with an empty handler, so OnTick() can be invoked with no subscribers and
        /// needs no null check.
        /// </summary>
        public static event Action OnTick = () => { };

        public static void SceneTick() {
            OnTick();
        }
    }
}
