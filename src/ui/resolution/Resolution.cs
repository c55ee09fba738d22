/*
 * Classifies the screen into a resolution tier by width and snapshots the width and height. Both
 * are read once in the constructor, so later screen size changes are not reflected.
 */
using UnityEngine;

namespace ui.resolution
{
    public class Resolution
    {
        public int ScreenWidth { get; private set; }
        public int ScreenHeight { get; private set; }

        private readonly ResolutionList _actualResolution;

        public Resolution()
        {
            _actualResolution = DetermineResolution();
            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
        }

        /// <summary>
        /// Widths below 1080 map to Hd, 1080 to 1339 map to Xhd, and 1340 or more map to Xxhd. For
        /// example, a width of 1200 gives Xhd.
        /// </summary>
        private ResolutionList DetermineResolution()
        {
            if (Screen.width >= 1080 && Screen.width < 1340)
            {
                return ResolutionList.Xhd;
            }
            if (Screen.width >= 1340)
            {
                return ResolutionList.Xxhd;
            }

            return ResolutionList.Hd;
        }

        public ResolutionList CurrentResolution()
        {
            return _actualResolution;
        }
    }
}
