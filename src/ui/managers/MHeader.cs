/*
 * Keeps one header pane at a time. The default, mission-preview and core-game methods build a pane
 * from HeaderUi, passing the goals or entries lists straight through, and assign it through
 * Current.
 */
using System.Collections.Generic;
using coregame.engine.mission;
using library.item.libraryItem.missionGoals;
using ui.layout;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.managers {
    public static class MHeader {
        private static XObj _current;

        private static XObj Current {
            // Destroys the previous header before adding the new one to UiRoot, so the old and new
            // headers never coexist; the first call has nothing to destroy.
            set {
                _current?.Destroy();
                _current = value;
                UiRoot.Add(value);
            }
        }

        public static void Default() {
            Current = HeaderUi.Default();
        }

        public static void MissionPreview(List<MissionGoal> goals) {
            Current = HeaderUi.MissionPreview(goals);
        }

        public static void Coregame(List<MissionEntry> entries) {
            Current = HeaderUi.CoregameHeader(entries);
        }
    }
}
