/*
 * Static factories for small resource frames: a fixed frame image wraps an item icon, with
 * variants adding a tooltip, a green frame chosen from a bool prop, or a "have / required"
 * counter.
 */
using system.localization;
using ui.layout.utils;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.support;

namespace ui.layout.resource
{
    public static class Frame
    {
        /// <summary>
        /// Row of the framed icon with tooltip, a 12 spacer, then current value, slash and required
        /// amount, for example "35/50".
        /// </summary>
        public static x.raw.XObj SmallWithSlash(state.items.Item res, Prop<int> required) =>
            ui.x.X.HDiv()[
                SmallWithTooltip(res),
                WinBlock.Spacer(12),
                Txt.Accent(res.ValueFormatted),
                Txt.Accent(L.Fixed("/")),
                Txt.Accent(required.CastToT())
            ];

        public static x.raw.XObj Small(string assetKey) =>
            X.Img("ui.frame.small2", null, 2)[
                X.Img(assetKey)
            ];

        public static x.raw.XObj SmallWithTooltip(state.items.Item item) =>
            X.Img("ui.frame.small2", null, 2).WithTooltip(item, 66)[
                X.Img(item.AssetKey(state.assetkey.AssetSize.Small))
            ];

        /// <summary>
        /// A true prop picks "ui.frame.green" and false picks "ui.frame.small2"; the icon uses
        /// ImgFixed, unlike Small.
        /// </summary>
        public static x.raw.XObj SmallOrGreen(string assetKey, Prop<bool> green) =>
            X.Img(green.Map(v => v ? "ui.frame.green" : "ui.frame.small2"), null, 2)[
                X.ImgFixed(assetKey)
            ];
    }
}
