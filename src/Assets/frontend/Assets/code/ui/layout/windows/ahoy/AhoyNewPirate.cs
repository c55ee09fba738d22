using System.Linq;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

using SI = state.items;
using SysL = system.localization.L;


namespace ui.layout.windows.ahoy
{
    public class AhoyNewPirate : Ahoy
    {
        private readonly SI.SHero _hero;
        
        public AhoyNewPirate(SI.SHero hero)
        {
            _hero = hero;
        }

        protected override SysL Title() => SysL.Wnd.Title.Ahoy.Newpirate;
        

        protected override XObj TapeValue() => X.HDiv(parent: U.Content, gapX: 8, anchor: Anchor.Middle)
            .NestedInMulti(Txt.AhoyYellow(_hero.Name()));
        
        protected override XObj AhoyContent()
                        => X.VDiv(parent: U.Parent, padX: 12, padY: 12, padH: 12, anchor: Anchor.Middle).NestedInMulti
            (X.Img("ui.frame.metal").NestedInMulti(X.Img(_hero.AssetKey(state.assetkey.AssetSize.Normal))),
                Txt.AhoyAccent(SysL.Wnd.Ahoy.Capabilities),
                ui.q.lego.alias.Area.Dark().NestedInMulti(X.HDiv(parent: U.Parent, gapX: 12, anchor: Anchor.Middle).NestedInMulti(_hero.Skills.Select(ui.layout.resource.SkillFrame.Small).ToArray())),
                X.HDiv(anchor: Anchor.Middle).NestedInMulti(
                    ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Ok, MWindow.Pop, 168), 
                    ui.q.lego.alias.Btn.AlwaysBlue(SysL.Btn.Share, () => system.fb.Share.CommonShare(GetType().Name), 168)));

    }
}
