/*
 * Shortcuts for the dark and light nine-sliced area backgrounds, each with 12-unit borders.
 */
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.q.lego.@alias {
    public static class Area {
        public static XObj Dark(U height = null) => X.ImgSliced("ui.area.dark", null, U.Parent, height ?? U.Content, 12, 12, 12, 12);
        
        /// <summary>
        /// Light defaults to parent width, content height and shown. Dark always fills the parent
        /// width and passes null for visibility.
        /// </summary>
        public static XObj Light(U width = null, U height = null, Prop<bool> show = null) => X.ImgSliced("ui.area.light", show ?? true, width ?? U.Parent, height ?? U.Content, 12, 12, 12, 12);
    }
}
