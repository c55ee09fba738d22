/*
 * Opens and closes a shade overlay and a loading spinner, each held in a static field.
 */
using ui.layout.windows.overlay;

namespace ui.managers {
    public static class MOverlay {
        private static Overlay _current;
        private static Overlay _shade;
        private static Spinner _spinner;

        public static void Shade() {
            _shade = new Overlay();
            _shade.Show();
        }

        /// <summary>
        /// Destroys whichever overlay the most recent Shade call created, so Shade must have run
        /// first.
        /// </summary>
        public static void Unshade() {
            _shade.Destroy();
        }

        public static void Spinner() {
            _spinner = new Spinner();
            _spinner.Show();
        }

        /// <summary>
        /// Does nothing when no spinner is set. It calls Stop before Destroy and clears the field,
        /// so repeated calls have no effect.
        /// </summary>
        public static void Unspinner() {
            if (_spinner == null) return;
            _spinner.Stop();
            _spinner.Destroy();
            _spinner = null;
        }
    }
}
