/*
 * Announces a newly obtained hero on top of Ahoy directly, not the AhoyUpgrade list. The tape
 * shows the hero's name. The content shows the normal-size portrait in a metal frame, a
 * capabilities label, a row of small skill frames, and OK and Share buttons.
 */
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
        

        protected override XObj TapeValue() => X.HDiv(width: U.Content, spacing: 8, alignment: Anchor.Middle)
            .NestedInMulti(Txt.AhoyYellow(_hero.Name()));
        
        /// <summary>
        /// One SkillFrame.Small per entry of Skills, in list order, all in a single horizontal row.
        /// Share goes to CommonShare with the runtime class name, the same call AhoyUpgrade makes
        /// by default.
        /// </summary>
        protected override XObj AhoyContent()
                        => X.VDiv(width: U.Parent, padL: 12, padR: 12, padB: 12, alignment: Anchor.Middle).NestedInMulti
            (X.Img("ui.frame.metal").NestedInMulti(X.Img(_hero.AssetKey(state.assetkey.AssetSize.Normal))),
                Txt.AhoyAccent(SysL.Wnd.Ahoy.Capabilities),
                ui.q.lego.alias.Area.Dark().NestedInMulti(X.HDiv(width: U.Parent, spacing: 12, alignment: Anchor.Middle).NestedInMulti(_hero.Skills.Select(ui.layout.resource.SkillFrame.Small).ToArray())),
                X.HDiv(alignment: Anchor.Middle).NestedInMulti(
                    ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Ok, MWindow.Pop, 168), 
                    ui.q.lego.alias.Btn.AlwaysBlue(SysL.Btn.Share, () => system.fb.Share.CommonShare(GetType().Name), 168)));

    }
}
