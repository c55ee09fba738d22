/*
 * Holds a hero's level and XP from JSON and derives the XP needed for the next level from the
 * library level table. NextLevelExp is the Experience listed for level + 1, or 0 at the highest
 * level. NeedExp recomputes from both Xp and NextLevelExp.
 */
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroLevels;
using state.assetkey;
using state.reject;
using state.utils;
using state.wheretoget;
using system.localization;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
    public class SLevel : SBaseItem<LibraryItemHero>
    {
        public readonly AVar<int> Xp = new AVar<int>(0);
        public Upgradable<HeroLevel> LevelInfo;
        public Prop<int> NeedExp;
        public Prop<int> NextLevelExp;

        public SLevel(LibraryItemHero libItem) : base(libItem)
        {
        }

        public override void InitLibItem()
        {
            LevelInfo = new Upgradable<HeroLevel>(LibItem.Levels, lvl => lvl.Level, NumValue,
                lvl => lvl.Requirements, null);
            var maxLevel = LibItem.Levels.Max(lvl => lvl.Level);
            // Indexed by level number; levels that are missing from the table stay 0.
            var exp = new int[maxLevel + 1];
            LibItem.Levels.ForEach(lvl => { exp[lvl.Level] = lvl.Experience; });
            NextLevelExp = NumValue.Map(lvl => lvl == maxLevel ? 0 : exp[lvl + 1]);
            // For example, next 300 and Xp 120 give 180; at the highest level this evaluates to
            // -Xp.
            NeedExp = AFunc<int>.Of(Xp, NextLevelExp, (have, next) => next - have);
        }

        public override void UpdateFromJson(JSONNode node)
        {
            NumValue.Set(node["level"].AsInt);
            Xp.Set(node["xp"].AsInt);
        }

        public override string AssetKey(AssetSize size)
        {
            return "res.level." + size.Suffix;
        }

        public override L Name()
        {
            return L.Item.Level.Name;
        }

        public override L Description()
        {
            return L.Item.Level.Description;
        }

        public override ItemLocation WhereToGet(RejectEntry requirement)
        {
            // Level has no source of its own, so the lookup is delegated to the team XP item.
            return GameState.OfTypeId(PermanentId.TeamXp).WhereToGet(requirement);
        }
    }
}
