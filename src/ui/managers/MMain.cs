/*
 * Swaps the single main content pane (village, stage map, region map, a given core game pane or
 * the preloader) and tracks whether the village is showing. Village sets the flag, both map
 * methods clear it, and Coregame and Preloader leave it unchanged.
 */
using coregame;
using ui.layout;
using ui.layout.windows;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.managers {
    public static class MMain {
        private static XObj _current;

        public static bool InVillage => _inVillage;

        private static XObj Current {
            // Same replace pattern as the header and footer managers: destroy the old pane, store
            // the new one, then add it to UiRoot.
            set {
                _current?.Destroy();
                _current = value;
                UiRoot.Add(value);
            }
        }

        public static void Village() {
            Current = VillageUi.VillagePane();
            _inVillage = true;
        }

        public static void StageMap() {
            Current = MapUi.Stage();
            _inVillage = false;
        }

        public static void RegionMap(int stageId) {
            Current = MapUi.Region(stageId);
            _inVillage = false;
        }

        public static void Coregame(XObj pane) {
            Current = pane;
        }

        public static void Preloader(Prop<double> progress) {
            Current = ui.layout.windows.Preloader.Pane(progress);
        }

        /// <summary>
        /// Starts as true, so InVillage reports true before any screen method has run.
        /// </summary>
        private static bool _inVillage = true;
    }
}
