/*
 * Confirmation popup shown after a purchase. It looks up the bought item by type id in GameState
 * and shows its framed icon with tooltip, its name and the amount. An OK button pops the window.
 * The width is fixed at 520 and the height follows the content.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.x;
using ui.managers;
using ui.q.lego;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using UnityEngine.UI;
using ui.q.types;
using ui.x.prop;
using ui.x.raw;
using XImg = ui.x.raw.XImg;
using XObj = ui.x.raw.XObj;
using system;
using library.item.libraryItem.resultReward;
using state;
using state.items;
using system.localization;
using ui.x.support;

namespace ui.layout.windows.lawka
{
    public class SomethingPurchasedWindow : SimplePopupBase
    {
    
        private ResultReward _reward;
        private readonly int _typeId;
        private readonly int _amount;
        /// <summary>
        /// Only the type id and amount are stored, and the item is resolved later when the content
        /// is built.
        /// </summary>
        public SomethingPurchasedWindow(int typeId, int amount) : base(true)
        {
            _typeId = typeId;
            _amount = amount;
        }
    
        protected override XObj ContentPane()
        {
            // The item is looked up each time the content pane is built, so it reflects GameState
            // at display time, not at construction.
            Item item = GameState.OfTypeId(_typeId);
            return X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 0, Anchor.Middle, 1, 1, 1, null)[
                Txt.Accent(L.Wnd.Lawka.Purchased),
                WinBlock.Spacer(8),
                Area.Light(U.Parent, U.Content, null)[
                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, null)[
                        Frame.SmallWithTooltip(item),
                        Txt.AccentMultiline(item.Name(), U.Parent, U.Parent),
                        Txt.Accent((L)_amount)]],
                WinBlock.Spacer(12),
                Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 160)
                    
            ];
        }

        protected override L Title()
        {
            return L.Wnd.Title.Congratulation;
        }

        protected override U Width()
        {
            return 520;
        }

        /// <summary>
        /// U.Content lets a long item name that wraps over several lines make the popup taller.
        /// </summary>
        protected override U Height()
        {
            return U.Content;
        }
    }
}
