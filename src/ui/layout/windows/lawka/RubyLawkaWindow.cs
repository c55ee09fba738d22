/*
 * Ruby shop window, 704 by 682. It lays out the store products from Billing.Instance as a grid of
 * cards, three per row. Each card combines StoreProduct metadata for the price with ServerBilling
 * data for the icon, marker badges, bonus and amounts. The card's button calls
 * Billing.Instance.Purchase with the item's StoreId.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using library.item.libraryItem;
using state;
using state.items;
using system;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.q.lego;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ui.layout.windows.lawka
{
    public class RubyLawkaWindow : UntabbedWindowBase
    {
        public RubyLawkaWindow()
        {
        }
    
        protected override int Width()
        {
            return 704;
        }

        protected override int Height()
        {
            return 682;
        }

        protected override L Title()
        {
            return L.Wnd.Title.Rubyshop;
        }
        
        protected override XObj WindowContent()
        {

            // The outer column sizes to its content, and each row is added to it as soon as it is
            // created.
            XVDiv content = X.VDiv(U.Parent, U.Content, null, 0, 0, 16, 16, 16, Anchor.Middle, 1, 1, 1, null);
        
            List<StoreBillingItem> billings = Billing.Instance.GetAvailableBillings();
            // Ceiling division by 3: 7 items give (7 + 2) / 3 = 3 rows, 6 give 2, and 0 give no
            // rows, which leaves the window empty.
            int rows = (billings.Count + 2) / 3;
            for(int y = 0; y < rows; ++y)
            {
                XHDiv row = X.HDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 16, Anchor.Middle, 1, null);
                content.Add(row);
                for(int x = 0; x < 3; ++x)
                {
                    // The bounds check leaves the last row short. With 7 items, row 2 only gets
                    // the item at index 6 (x = 0).
                    if(y * 3 + x < billings.Count)
                        row.Add(BillingItem(billings[y * 3 + x]));
                }
            }
            return content;
        }
        private static XObj BillingItem(StoreBillingItem item)
        {
            ProductMetadata metadata = item.StoreProduct.metadata;
            // The "#,#" format with the invariant culture rounds the price to a whole number with
            // comma grouping, so 1299.99 with USD becomes "1,300 USD". A price of 0 formats as an
            // empty string, leaving only the currency code.
            string mainPrice = metadata.localizedPrice.ToString("#,#", CultureInfo.InvariantCulture) + " " + item.StoreProduct.metadata.isoCurrencyCode;
            // The card is 200 wide and sized to its content. The hot and hit badges are each shown
            // only for their BillingItemMarker value. The discount badge shows when Bonus is above
            // 0, so a Bonus of 20 reads "+20%". When Multiplied is set, the top frame shows the
            // base RewardAmount struck out above the MultipliedAmount.
            return X.ImgSliced("ui.lawka.frame", null, 200, U.Content, 0, 0, 0, 0, Anchor.Middle, 1, null)[
                X.ImgFixed("ui.lawka.hot", item.ServerBilling.EnumMarker == library.root.billingItem.BillingItemMarker.Hot, null, null, 0, 0, 0, 0, Anchor.LeftTop, Anchor.Middle, -4, 13, 1, 1, 0, 3, null),
                X.ImgFixed("ui.lawka.hit", item.ServerBilling.EnumMarker == library.root.billingItem.BillingItemMarker.Hit, null, null, 0, 0, 0, 0, Anchor.LeftTop, Anchor.Middle, -4, 13, 1, 1, 0, 3, null),
                X.ImgFixed("ui.lawka.discount", item.ServerBilling.Bonus > 0, null, null, 0, 0, 0, 10, Anchor.RightTop, Anchor.Middle, -12, -2, 1, 1, 0, 3, null)[
                    Txt.HeaderPlayerLvl(L.Fixed("+" + item.ServerBilling.Bonus + "%"))],
                X.VDiv(null, null, null, 0, 0, 16, 12, 4, Anchor.Middle, 1, 1, 1, null)[
                    X.Img("ui.frame.ability", null, 1)[
                        X.Img(item.ServerBilling.AssetKey, null, 1)],
                    X.Img("ui.lawka.ribbon", null, 3)[
                        X.ImgFixed("ui.lawka.topframe", item.ServerBilling.Multiplied, null, null, 0, 0, 0, 10, Anchor.Middle, Anchor.MiddleTop, 0, -36, 1, 1, 0, 1, null)[
                            X.ImgFixed("ui.lawka.strikeout", null, null, null, 0, 0, 0, 0, Anchor.Middle, Anchor.Middle, 0, 0, 1, 1, 0, 2, null),
                            Txt.AhoySmall(L.Fixed(item.ServerBilling.RewardAmount.ToString()))],
                        Txt.Accent(L.Fixed(item.ServerBilling.MultipliedAmount.ToString()))],
                    Btn.BillingBtn(mainPrice, () => Billing.Instance.Purchase(item.StoreId), 176)]];
        }
    }
}
