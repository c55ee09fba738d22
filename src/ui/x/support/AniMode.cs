/*
 * Four animation modes; Infinite is zero, so an unset field reads as Infinite.
 */
namespace ui.x.support
{
    public enum AniMode
    {
        Infinite,
        SingleLoop,
        SingleLoopWait,
        Destroy
    }
}
