/*
 * Block elements take no anchor or x, y offsets; Fixed ones are placed by anchor and x, y.
 */
namespace ui.q.types
{
    public enum Layout
    {
        Block,
        Fixed
    }
}
