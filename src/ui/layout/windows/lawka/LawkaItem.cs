/*
 * Plain data holder for one shop offer: the asset key, current and old amount, marker, ribbon
 * asset, discount text, first-time flag, and cost with its currency asset and text keys. One
 * constructor fills only the reward fields from a LibraryItemShop, and the other sets every field
 * from its arguments.
 */
using library.item.libraryItem;
using state;
using state.assetkey;
using state.items;

namespace ui.layout.windows.lawka
{
    public class LawkaItem
    {
        public string AssetKey;
        public int Amount;
        public int OldAmount;
        public string Marker;
        public string OnRibbonAssetKey;

        public string DiscountPercent;
        public bool FirstTime;
        
        public int Cost;
        public string CurrencyAssetKey;
        public string CurrencyTextKey;
        
        /// <summary>
        /// Looks up the reward's item type to get its normal-size asset key. Amount and OldAmount
        /// both take the reward amount. The discount, first-time flag, cost and currency keys stay
        /// at their defaults of null, false and 0.
        /// </summary>
        public LawkaItem(LibraryItemShop libItem)
        {
            AssetKey = GameState.OfTypeId(libItem.ResultReward.TypeId).AssetKey(AssetSize.Normal);
            Amount = libItem.ResultReward.Amount;
            OldAmount = libItem.ResultReward.Amount;
            Marker = null;
            OnRibbonAssetKey = null;
        }

        /// <summary>
        /// Copies each argument into the field of the same name, with no checks or conversion.
        /// </summary>
        public LawkaItem(
            string assetKey,
            int amount,
            int oldAmount,
            string marker,
            string onRibbonAssetKey,
            string discountPercent,
            bool firstTime,
            int cost,
            string currencyAssetKey,
            string currencyTextKey)
        {
            this.AssetKey = assetKey;
            this.Amount = amount;
            this.OldAmount = oldAmount;
            this.Marker = marker;
            this.OnRibbonAssetKey = onRibbonAssetKey;
            this.DiscountPercent = discountPercent;
            this.FirstTime = firstTime;
            this.Cost = cost;
            this.CurrencyAssetKey = currencyAssetKey;
            this.CurrencyTextKey = currencyTextKey;
        }
    }
}
