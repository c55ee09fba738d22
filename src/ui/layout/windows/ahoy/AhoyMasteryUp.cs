/*
 * Mastery-tier variant of AhoyUpgrade. The tape shows a mastery icon with the tier's letter and
 * name, both mapped from the tier value. The list holds a single row: the skill tied to the new
 * tier, shown at level 1.
 */
using System.Collections.Generic;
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
    public class AhoyMasteryUp : AhoyUpgrade
    {
        private readonly SI.SHero _hero;
        
        public AhoyMasteryUp(SI.SHero hero)
        {
            _hero = hero;
        }
        
        protected override SysL Title() => SysL.Wnd.Title.Ahoy.Masteryup;

        protected override XObj TapeValue() => X.HDiv(width: U.Content,
            spacing: 8,
            alignment: Anchor.Middle)
        .NestedInMulti(X.Img("res.mastery.tiny"),
            Txt.AhoyYellow(_hero.Tier.NumValue.Map(SysL.Hero.Tier.Letter)),
            Txt.AhoyYellow(_hero.Tier.NumValue.Map(SysL.Hero.Tier.Name)));

        protected override List<Triplet<SI.Item, SysL, SysL>> NowAvailable()
        {
            // The tier is used as a 1-based index into Skills, so tier 3 picks Skills[2]. The tier
            // must therefore be at least 1 and no greater than the number of skills.
            var newSkill = _hero.Skills[_hero.Tier.NumValue.Get() - 1];
            return new List<Triplet<SI.Item, SysL, SysL>>
            {
                new Triplet<SI.Item, SysL, SysL>
                {
                    First = newSkill,
                    Second = newSkill.Name(), 
                    Third = SysL.Wnd.Level.Short(1)
                }
            };
        }

        protected override void ShareAction()
        {
            // Shares through CollectionUpgraded rather than the base CommonShare.
            system.fb.Share.Posting.CollectionUpgraded(GetType().Name);
        }
        
    }
}
