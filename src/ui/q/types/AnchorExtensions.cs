/*
 * Extension methods on Anchor that classify an anchor by edge and convert an edge-relative offset
 * into a coordinate measured from the parent's centre. The Is* checks feed the two Calc methods,
 * which pick a formula by side.
 */
namespace ui.q.types
{
    public static class AnchorExtensions
    {
        /// <summary>
        /// Only the three anchors whose names end in Top match here. Every other value, including
        /// the middle rows, returns false. The other three checks follow the same pattern for their
        /// own edge.
        /// </summary>
        public static bool IsTop(this Anchor anchor)
        {
            switch (anchor)
            {
                case Anchor.LeftTop:
                case Anchor.MiddleTop:
                case Anchor.RightTop:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsBottom(this Anchor anchor)
        {
            switch (anchor)
            {
                case Anchor.LeftBottom:
                case Anchor.MiddleBottom:
                case Anchor.RightBottom:
                    return true;
                default:
                    return false;
            }
        }
        
        public static bool IsLeft(this Anchor anchor)
        {
            switch (anchor)
            {
                case Anchor.LeftBottom:
                case Anchor.LeftMiddle:
                case Anchor.LeftTop:
                    return true;
                default:
                    return false;
            }
        }
        
        public static bool IsRight(this Anchor anchor)
        {
            switch (anchor)
            {
                case Anchor.RightBottom:
                case Anchor.RightMiddle:
                case Anchor.RightTop:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// For example, take parentW 100, childW 20 and x 10. A left anchor gives -50+10+10 = -30.
        /// A right anchor gives 50-10-10 = 30. Any other anchor returns 10 unchanged.
        /// </summary>
        public static double CalcXCenterFixed(this Anchor anchor, double parentW, double childW, double x)
        {
            if (anchor.IsLeft())
            {
                //parent x points to the left corner
                return -parentW / 2 + x + childW / 2;
            }
            if (anchor.IsRight())
            {
                //parent x points to the right corner
                return parentW / 2 - x - childW / 2;
            }
            return x;
        }
        
        /// <summary>
        /// The top branch yields negative values, so the top edge sits at -parentH/2 in this space.
        /// With parentH 100, childH 20 and y 10, top gives -30 and bottom gives 30.
        /// </summary>
        public static double CalcYCenterFixed(this Anchor anchor, double parentH, double childH, double y)
        {
            if (anchor.IsTop())
            {
                //parent y points to the top corner
                return -parentH / 2 + y + childH / 2;
            }
            if (anchor.IsBottom())
            {
                //parent y points to the bottom corner
                return parentH / 2 - y - childH / 2;
            }
            return y;
        }
    }
}
