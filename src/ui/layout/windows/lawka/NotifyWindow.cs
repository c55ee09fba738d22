/*
 * Generic popup whose title and message are set by the caller. It shows the message above an OK
 * button that pops the window. The width is fixed at 580 and the height follows the content.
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

    public class NotifyWindow : SimplePopupBase
    {
        /// <summary>
        /// Both values are stored at construction and read when the base class builds the title and
        /// content.
        /// </summary>
        private readonly L _message;
        private readonly L _title;
        public NotifyWindow(L title, L message) : base(true)
        {
            _message = message;
            _title = title;
        }

        /// <summary>
        /// The message wraps within 480, inside the 580-wide window, and the OK button calls
        /// MWindow.Pop to close this popup.
        /// </summary>
        protected override XObj ContentPane()
        {
            return X.VDiv(null, null, null, 12, 12, 12, 12, 8, Anchor.Middle, 1, 1, 1, null)[
                Txt.AccentMultilineGeoAligned(_message, U.Default, 480),
                Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 200)
            ];
        }

        protected override L Title()
        {
            return _title;
        }

        protected override U Width()
        {
            return 580;
        }

        /// <summary>
        /// U.Content lets the height grow with the message, so longer text makes a taller popup
        /// rather than clipping.
        /// </summary>
        protected override U Height()
        {
            return U.Content;
        }
    }
}
