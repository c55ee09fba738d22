/*
 * Shows a fixed 500 by 600 popup with an untranslated title, a short update-required message and a
 * green Continue button that opens the store page through Application.OpenURL.
 */
using system.localization;
using ui.q.lego.alias;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;

namespace ui.layout.windows {
    public class UpdateWindow : basic.SimplePopupBase {
        public UpdateWindow() : base(true) { }

        protected override XObj ContentPane() {
            return X.VDiv(U.Parent, U.Parent, null, 8, 8, 8, 8, 16)[
                Txt.NormalMultiline(L.Fixed("Update required.")),
                Btn.AlwaysGreen(L.Btn.Continue, () => { Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game"); },
                    200)
            ];
        }

        protected override L Title() => L.OfTextUntranslated("Update required");

        protected override U Width() => 500;

        protected override U Height() => 600;
    }
}
