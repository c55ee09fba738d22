/*
 * Holds the frame rate, playback mode and start delay for an animation, plus two shared presets.
 */
namespace ui.x.support
{
    public class AniConfig
    {
        /// <summary>
        /// Both presets run at 12 fps with no delay and differ only in mode.
        /// </summary>
        public static AniConfig LoopAndWait = new AniConfig(12.0, AniMode.SingleLoopWait, 0.0);
        public static AniConfig Infinite = new AniConfig(12.0, AniMode.Infinite, 0.0);

        public readonly double Fps;
        public readonly AniMode Mode;
        public readonly double Delay;
        
        public AniConfig(double fps, AniMode mode, double delay = 0.0)
        {
            Fps = fps;
            Mode = mode;
            Delay = delay;
        }
    }
}
