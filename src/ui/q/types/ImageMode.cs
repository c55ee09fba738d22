/*
 * Image drawing modes; X's factories use Simple, Sliced and Tiled, but not Filled.
 */
namespace ui.q.types
{
    public enum ImageMode
    {
        Simple,
        Sliced,
        Tiled,
        Filled
    }
}
