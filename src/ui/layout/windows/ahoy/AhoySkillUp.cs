/*
 * Skill level-up variant of AhoyUpgrade. The tape shows the skill's new level. The list shows one
 * row per parameter of that level, taken from the skill's library data.
 */
using System.Collections.Generic;
using library.item.libraryItem.heroSkillLevels;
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
    public class AhoySkillUp : AhoyUpgrade
    {
        private readonly SI.SSkill _skill;
        
        public AhoySkillUp(SI.SSkill skill) : base()
        {
            _skill = skill;
        }

        protected override SysL Title() => SysL.Wnd.Title.Ahoy.Skillup;
        
        protected override XObj TapeValue() => X.HDiv(width: U.Content, spacing: 8, alignment: Anchor.Middle)
            .NestedInMulti(Txt.AhoyYellow(SysL.Wnd.Level.Full),
                Txt.AhoyYellow(_skill.NumValue.CastToT()));

        protected override List<Triplet<SI.Item, SysL, SysL>> NowAvailable()
        {
            var level = _skill.NumValue.Get();
            // Picks the library entry whose Level equals the skill's current value. That entry
            // must exist, because its Params are read directly.
            var libParams = _skill.LibItem.Levels.Find(l => l.Level == level).Params;
            var result = new List<Triplet<SI.Item, SysL, SysL>>();

            for (int i = 0; i < libParams.Count; ++i)
            {
                var libParam = libParams[i];
                // Localization keys are 1-based: with two params, the rows use Param.Name(typeId,
                // 1) and Param.Name(typeId, 2). Every row uses the skill itself as its icon item.
                result.Add(new Triplet<SI.Item, SysL, SysL>(_skill, SysL.Skill.Param.Name(_skill.TypeId, i + 1), SysL.Skill.Param.Value(_skill.TypeId, i + 1, libParam)));
            }
            
            return result;
        }

        protected override void ShareAction()
        {
            // Reuses the hero-level share rather than a skill-specific one.
            system.fb.Share.Posting.HeroLevel(GetType().Name);
        }
    }
}
