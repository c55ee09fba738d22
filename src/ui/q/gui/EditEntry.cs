/*
 * Empty class with no fields or methods.
 */
namespace ui.q.gui {
    public class EditEntry {
    }
}
