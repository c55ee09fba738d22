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

        protected abstract List<Triplet<SI.Item, SysL, SysL>> NowAvailable();
        
        protected override XObj AhoyContent()
        => X.VDiv(parent: U.Parent, padX: 12, padY: 12, padH: 12, anchor: ui.q.types.Anchor.Middle).NestedInMulti(
                X.Div(show: ShowNowAvailableText(), anchor: ui.q.types.Anchor.Middle).NestedIn(
                    Txt.AhoyAccent(SysL.Wnd.Ahoy.Available.Now)),
                ui.q.lego.alias.Area.Dark().NestedIn(X.VDiv(parent: U.Parent, anchor: ui.q.types.Anchor.Middle).NestedInMulti(
                    NowAvailable().Select(el => X.HDiv(parent: U.Parent, gapX: 0, anchor: ui.q.types.Anchor.Middle).NestedInMulti(
                            ui.layout.resource.Frame.SmallWithTooltip(el.First),
                            ui.q.lego.windows.WinBlock.Spacer(12),
                            Txt.AhoyAccent(el.Second),
                            ui.q.lego.windows.WinBlock.FillSpacer(),
                            Txt.AhoyAccent(el.Third))).ToArray())),
                X.HDiv(anchor: ui.q.types.Anchor.Middle).NestedInMulti(
                        ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Ok, ui.managers.MWindow.Pop, 168).Tag("ok"), 
                        ui.q.lego.alias.Btn.AlwaysBlue(SysL.Btn.Share, ShareAction, 168)));

        protected virtual void ShareAction()
        {
            system.fb.Share.CommonShare(GetType().Name);
        }


        protected virtual bool ShowNowAvailableText()
        {
            return true;
        }
    }
}
