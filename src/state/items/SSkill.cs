/*
 * Tracks a hero skill's level within its tier and derives upgrade state: whether it is maxed, and
 * the list of unmet requirements for the next level. Skill levels are local to a tier and become
 * global through LevelOffset before SkillLevelManager is consulted. InitLibItem resolves the
 * owning hero, which must already be registered in GameState.
 */
using System.Collections.Generic;
using library.item.libraryItem;
using state.checker;
using state.reject;
using state.skill;
using ui.x.prop;
using utils.lang;
using utils.SimpleJSON;

namespace state.items
{
    public class SSkill : SBaseItem<LibraryItemHeroSkill>
    {
        public Prop<bool> IsMaxLevel;
        public Prop<List<RejectEntry>> NextLevelRejects;
        public Prop<bool> IsNextLevelRejected;
        public Prop<RejectEntry> NextLevelMainReject;
        public int LevelOffset;
        public SHero Hero;

        public SSkill(LibraryItemHeroSkill libItem) : base(libItem)
        {
        }

        public override void UpdateFromJson(JSONNode item)
        {
            var prevLevel = NumValue.Get();
            NumValue.Set(item["level"].AsInt);
            if (prevLevel != NumValue.Get())
            {
                system.stat.StatEvents.Complete.HeroSkill(TypeId, NumValue.Get());
            }
        }
        
        public override void InitLibItem()
        {
            // Each tier covers 5 global levels: tier 1 gives offset 0, and tier 3 gives 10, so
            // local level 2 is global level 12.
            LevelOffset = (LibItem.HeroTier - 1) * 5;
            Hero = GameState.OfTypeId<SHero>(LibItem.HeroId);
            IsMaxLevel = NumValue.Map(v => v + LevelOffset >= SkillLevelManager.MaxLevel);
            var hTier = Hero.Tier;
            var hLevel = Hero.Level;
            var gold = GameState.OfTypeId(PermanentId.IdGold);
            var teamXp = GameState.OfTypeId(PermanentId.TeamXp);
            // Recomputes whenever the skill level, hero tier, hero level, gold or team XP changes.
            // It returns null past the global maximum; otherwise it returns four checks: the hero
            // tier must reach this skill's tier, and the hero level, gold and team XP must meet
            // the next level's requirement and costs.
            NextLevelRejects = AFunc<List<RejectEntry>>.Of(NumValue, hTier.NumValue, hLevel.NumValue, gold.NumValue, teamXp.NumValue,
                (LangExtensions.Func<int, int, int, int, int, List<RejectEntry>>) ((aLvl, aTier, aHLvl, aGold, aTeamXp) =>
                {
                    int nextLevel = aLvl + LevelOffset + 1;
                    if (nextLevel > SkillLevelManager.MaxLevel)
                    {
                        return null;
                    }
                    
                    var nextLevelItem = SkillLevelManager.GetForLevel(nextLevel);
                    return new List<RejectEntry>
                    {
                        new RejectEntry(hTier, aTier, LibItem.HeroTier),
                        new RejectEntry(hLevel, aHLvl, nextLevelItem.RequirementHeroLevel),
                        new RejectEntry(gold, aGold, nextLevelItem.GoldCost),
                        new RejectEntry(teamXp, aTeamXp, nextLevelItem.ExpCost)
                    };
                }));
            // A null list, meaning maxed out, counts as not rejected.
            IsNextLevelRejected = NextLevelRejects.Map(el => el != null && el.Exists(e => e.Rejected));
            NextLevelMainReject = NextLevelRejects.Map(RejectEntry.GetMainReject);
        }

        /// <summary>
        /// Converts the global cap to a local one; for example, a cap of 12 with offset 10 gives 2.
        /// </summary>
        public int MaxLevelForHeroLevel(int heroLevel)
        {
            return SkillLevelManager.MaxLevelForHeroLevel(heroLevel) - LevelOffset;
        }
    }
}
