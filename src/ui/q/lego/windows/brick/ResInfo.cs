/*
 * Builds a row of a resource icon followed by an accent-styled amount. Every overload funnels into
 * the last one, which takes an icon key and an L-typed amount as Props. The others derive those
 * two values from an Item, a reject entry or an int Prop.
 */
using state.assetkey;
using state.items;
using state.reject;
using system.localization;
using ui.x;
using ui.x.prop;
using ui.x.raw;

namespace ui.q.lego.windows.brick
{
    public static class ResInfo
    {
        public static XObj Of(Item resource)
        {
            return Of(resource.AssetKey(AssetSize.Tiny), resource.ValueFormatted);
        }

        /// <summary>
        /// A null resource or a null amount is passed on as a null Prop through the ?. operators.
        /// </summary>
        public static XObj Of(Item resource, Prop<int> amount)
        {
            return Of(resource?.AssetKey(AssetSize.Tiny), amount?.CastToT());
        }

        /// <summary>
        /// Reject entries use the small icon size rather than tiny, and the amount comes from
        /// Needed.GetSingleValue on each entry value.
        /// </summary>
        public static XObj Of(Prop<RejectEntry> rejectEntry)
        {
            return Of(
                rejectEntry.Map(r => r.Item.AssetKey(AssetSize.Small)),
                rejectEntry.Map(r => r.Needed.GetSingleValue())
            );
        }

        /// <summary>
        /// amount must not be null, since CastToT is called on it directly.
        /// </summary>
        public static XObj Of(Prop<string> assetKey, Prop<int> amount)
        {
            return Of(assetKey, amount.CastToT());
        }

        public static XObj Of(Prop<string> assetKey, Prop<L> amount)
        {
            return X.HDiv()[
                X.Img(assetKey),
                Txt.Accent(amount)
            ];
        }
    }
}
