/*
 * Nine anchor points on a three-by-three grid, listed row by row from top to bottom.
 */
namespace ui.q.types
{
    public enum Anchor
    {
        LeftTop,
        MiddleTop,
        RightTop,
        LeftMiddle,
        Middle,
        RightMiddle,
        LeftBottom,
        MiddleBottom,
        RightBottom
    }
}
