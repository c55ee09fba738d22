/*
 * Fixed 520 by 200 popup. It shows a "no rubies" message and a get-gems button, which closes the
 * open windows and then opens the ruby shop through MWindow.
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
using system.localization;
using ui.x.support;

namespace ui.layout.windows.lawka
{
    public class NoRubiesWindow : SimplePopupBase
    {
    
        public NoRubiesWindow() : base(true)
        {
        }
    
        protected override XObj ContentPane()
        {
            return X.VDiv(null, null, null, 12, 12, 12, 12, 8, Anchor.Middle, 1, 1, 1, null)[
                Txt.Accent(L.Wnd.Lawka.Norubuies),
                Btn.GetGems(184, () =>
                {
                    // PopAll runs before RubyLawka, so the newly opened shop is not removed by the
                    // pop. This popup itself closes as part of it.
                    MWindow.PopAll();
                    MWindow.RubyLawka();
                })
            ];
        }

        protected override L Title()
        {
            return L.Wnd.Title.Norubies;
        }

        protected override U Width()
        {
            return 520;
        }

        protected override U Height()
        {
            return 200;
        }
    }
}
