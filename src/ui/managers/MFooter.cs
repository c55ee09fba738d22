/*
 * Keeps one footer pane at a time. Each public method builds the pane for one context (navigation,
 * core game or mission preview) and assigns it through Current, which replaces the previous pane.
 */
using ui.layout;
using ui.layout.core;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.managers {
    public static class MFooter {
        private static XObj _current;

        private static XObj Current {
            // Write-only setter that destroys the old pane before storing and adding the new one
            // to UiRoot. On the first call _current is null and the destroy is skipped.
            set {
                _current?.Destroy();
                _current = value;
                UiRoot.Add(value);
            }
        }

        public static void Navigation(NavigationKind kind) {
            Current = NavigationUi.NavPanel(kind);
        }

        public static void CoregameFooter(CoreFooter footer, coregame.ICoreEngine engine) {
            Current = footer.GetPane(engine);
        }

        public static void MissionPreview() {
            Current = MissionPreviewFooter.GetPane();
        }
    }
}
