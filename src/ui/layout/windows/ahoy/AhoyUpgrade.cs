/*
 * Abstract base for Ahoy popups whose content is a list of rows. Subclasses supply NowAvailable as
 * (item, label, value) triplets, and AhoyContent lays those out under an optional "available now"
 * header, followed by OK and Share buttons. ShareAction and ShowNowAvailableText are the hooks
 * subclasses override to change the share target or hide the header.
 */
using System.Collections.Generic;
using System.Linq;
using tutor.tag;
using ui.managers;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using utils.lang;

using SI = state.items;
using SysL = system.localization.L;

namespace ui.layout.windows.ahoy
{
    public abstract class AhoyUpgrade : Ahoy
    {

        /// <summary>
        /// Each triplet becomes one row: First is shown in a small frame with a tooltip, Second is
        /// the label, and Third is the value pushed right by a fill spacer. This is called each
        /// time AhoyContent builds.
        /// </summary>
        protected abstract List<Triplet<SI.Item, SysL, SysL>> NowAvailable();
        
        /// <summary>
        /// The header's visibility comes from ShowNowAvailableText through the Div show flag. Only
        /// the OK button carries the "ok" tag.
        /// </summary>
        protected override XObj AhoyContent()
        => X.VDiv(width: U.Parent, padL: 12, padR: 12, padB: 12, alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                X.Div(show: ShowNowAvailableText(), alignment: ui.q.types.Anchor.Middle).NestedIn(
                    Txt.AhoyAccent(SysL.Wnd.Ahoy.Available.Now)),
                ui.q.lego.alias.Area.Dark().NestedIn(X.VDiv(width: U.Parent, alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                    NowAvailable().Select(el => X.HDiv(width: U.Parent, spacing: 0, alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                            ui.layout.resource.Frame.SmallWithTooltip(el.First),
                            ui.q.lego.windows.WinBlock.Spacer(12),
                            Txt.AhoyAccent(el.Second),
                            ui.q.lego.windows.WinBlock.FillSpacer(),
                            Txt.AhoyAccent(el.Third))).ToArray())),
                X.HDiv(alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                        ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Ok, ui.managers.MWindow.Pop, 168).Tag("ok"), 
                        ui.q.lego.alias.Btn.AlwaysBlue(SysL.Btn.Share, ShareAction, 168)));

        protected virtual void ShareAction()
        {
            // GetType().Name gives the runtime class, so a subclass that keeps this default
            // reports its own class name.
            system.fb.Share.CommonShare(GetType().Name);
        }


        protected virtual bool ShowNowAvailableText()
        {
            return true;
        }
    }
}
