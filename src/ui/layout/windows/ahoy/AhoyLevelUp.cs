/*
 * Hero level-up variant of AhoyUpgrade. The tape shows the hero's current level, and the list
 * shows each unlocked skill with the highest level it can reach at that hero level.
 */
using System.Collections.Generic;
using System.Linq;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using utils.lang;
using SI = state.items;
using SysL = system.localization.L;

namespace ui.layout.windows.ahoy
{
    public class AhoyLevelUp : AhoyUpgrade
    {
        private readonly SI.SHero _hero;
        
        public AhoyLevelUp(SI.SHero hero)
        {
            _hero = hero;
        }

        protected override SysL Title() => SysL.Wnd.Title.Ahoy.Hero.Levelup;

        protected override XObj TapeValue() => X.HDiv(width: U.Content,
                spacing: 8,
                alignment: Anchor.Middle)
            .NestedInMulti(Txt.AhoyYellow(SysL.Wnd.Level.Full),
                Txt.AhoyYellow(_hero.Level.NumValue.CastToT()));

        protected override List<Triplet<SI.Item, SysL, SysL>> NowAvailable()
        {
            // Null slots and skills whose value is 0 or less are skipped. For a hero at level 10,
            // each remaining row's value is SysL.Wnd.Level.Short of
            // skill.MaxLevelForHeroLevel(10).
            return _hero.Skills.Where(el => el != null && el.NumValue.Get() > 0)
                .Select(skill => new Triplet<SI.Item, SysL, SysL>
                {
                    First = skill,
                    Second = skill.Name(), 
                    Third = SysL.Wnd.Level.Short(skill.MaxLevelForHeroLevel(_hero.Level.NumValue.Get()))
                }).ToList();
        }

        protected override void ShareAction()
        {
            // Posts through the hero-level share, passing the runtime class name.
            system.fb.Share.Posting.HeroLevel(GetType().Name);
        }
    }
}
