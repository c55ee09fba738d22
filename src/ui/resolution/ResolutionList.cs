/*
 * Four resolution classes, listed from Hd upward.
 */
namespace ui.resolution
{
    public enum ResolutionList
    {
        Hd, Xhd, Xxhd, Xxxhd
    }
}
