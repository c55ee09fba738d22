/*
 * Factory for maneuvers. It returns them as IChainable, so callers build sequences with Then, Fork
 * and the When methods. Zoom alone returns its concrete type, which keeps its zoom controls
 * reachable.
 */
using System;
using coregame.renderer.maneuver.raw;
using ui.layout.core;
using ui.x.raw;
using utils.lang;

namespace coregame.renderer.maneuver {
    public static class M {

        public static IChainable Empty() { 
            return new EmptyManeuver(); 
        }
        
        /// <summary>
        /// Finishes on the tick after count frames: SkipFrames(0) ends on its first tick and
        /// SkipFrames(2) on its third.
        /// </summary>
        public static IChainable SkipFrames(int count) { 
            return new SkipFramesManeuver(count); 
        }

        public static IChainable Create(XObj root, XObj el) {
            return new CreateElementManeuver(root, el);
        }

        public static IChainable Destroy(XObj w) { 
            return new RemoveElementManeuver(w);
        }

        /// <summary>
        /// The wrappers are shared with the caller, so a skill or manual-complete flag written into
        /// them is picked up on a later tick.
        /// </summary>
        public static IChainable WaitInput(ICoreEngine engine, Wrapper<SkillState> usedSkill, Wrapper<bool> manualComplete) {
            return new WaitPlayerInputManeuver(engine, usedSkill, manualComplete);
        }

        public static IChainable Wait(double duration) { 
            return new WaitManeuver(duration);
        }

        /// <summary>
        /// A null easing stays null here; MoveElementManeuver substitutes Linear.
        /// </summary>
        public static IChainable Move(XObj el, double x1, double y1, double duration, Easing easing = null) {
            return new MoveElementManeuver(el, x1, y1, duration, easing);
        }

        public static IChainable MoveCenter(FieldController controller, double x1, double y1, double duration) {
            return new MoveCenterManeuver(controller, x1, y1, duration);
        }

        public static IChainable Fade(XObj el, double toOpacity, double duration, Easing easing = null) {
            return new FadeElementManeuver(el, toOpacity, duration, easing ?? Easing.Linear);
        }

        public static IChainable Scale(XObj el, double toScale, double duration, Easing easing = null) {
            return new ScaleElementManeuver(el, toScale, duration, easing ?? Easing.Linear);
        }

        public static IChainable MoveToTile(XObj el, int x, int y, double duration, Easing easing = null) {
            // Tile (3, 1) becomes the pixel target (432, 144).
            return Move(el, x * Conf.TileSize, y * Conf.TileSize, duration, easing);
        }

        public static IChainable Lambda(Action action) {
            return new LambdaManeuver(action);
        }

        public static IChainable WaitCompleted() {
            // Finishes on the first tick at which something has been chained after it.
            return new WaitCompletedManeuver();
        }

        public static IChainable ShowStoryDialog(XObj cvs, string text, string npcAssetKey, bool left) {
            // The dialog uses text as a localization key.
            return new ShowStoryDialogManeuver(cvs, text, npcAssetKey, left);
        }

        /// <summary>
        /// Never finishes, so anything chained after it does not start.
        /// </summary>
        public static ZoomManeuver Zoom(FieldController controller) {
            return new ZoomManeuver(controller);
        }

        public static IChainable ZoomTrap(XObj trap) {
            return new ZoomTrapManeuver(trap);
        }
    }
}
