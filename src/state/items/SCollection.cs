/*
 * Tracks a collection's level in NumValue from server JSON and derives reactive values from it:
 * the bonus list for the current level, the bonus change that the next level would bring, and
 * level-specific asset keys. InitLibItem builds level-indexed lookups from the library levels,
 * then maps NumValue through them, so the derived props follow level changes. Those fields are
 * null until InitLibItem has run.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.collectionLevels;
using state.assetkey;
using state.checker;
using state.reject;
using state.utils;
using state.wheretoget;
using system.localization;
using system.stat;
using ui.x.prop;
using utils;
using utils.lang;
using utils.SimpleJSON;

namespace state.items
{
    public class SCollection : SBaseItem<LibraryItemCollection>
    {
        public Prop<string> AssetKeyLarge;
        public Prop<string> AssetKeyNormal;
        public int MaxLevel;
        public Prop<List<Pair<SBonus, double>>> CurLevelBonuses;
        public Upgradable<CollectionLevel> LevelInfo;
        public Prop<List<Pair<SBonus, double>>> NextLevelBonuses;

        public SCollection(LibraryItemCollection libItem) : base(libItem)
        {
        }

        public override void UpdateFromJson(JSONNode item)
        {
            int curValue = NumValue.Get();
            NumValue.Set(item["level"]);
            // A statistics event is sent only when the level rises; an equal or lower level from
            // the server sends nothing.
            if (curValue < NumValue.Get())
            {
                StatEvents.Complete.Collection(TypeId, NumValue.Get());
            }
        }

        public override void InitLibItem()
        {
            LevelInfo = new Upgradable<CollectionLevel>(LibItem.Levels, item => item.Level, NumValue,
                item => item.Requirements, item => item.Cost);
            MaxLevel = LibItem.Levels.Max(libItem => libItem.Level);
            // Sized MaxLevel + 1 so a level number indexes the array directly; a level number
            // absent from the library leaves a null entry.
            var bonusByLvl = new List<Pair<SBonus, double>>[MaxLevel + 1];
            LibItem.Levels.ForEach(item =>
            {
                bonusByLvl[item.Level] = item.BonusList.Select(libBonus => new Pair<SBonus, double>
                {
                    First = GameState.OfTypeId<SBonus>(libBonus.BonusId),
                    Second = libBonus.Value
                }).ToList();
            });

            CurLevelBonuses = NumValue.Map(lvl => bonusByLvl[lvl]);
            // At the top level there is nothing to gain, so an empty list is returned instead of
            // reading past the end of bonusByLvl.
            NextLevelBonuses = NumValue.Map(lvl => lvl == MaxLevel
                ? new List<Pair<SBonus, double>>()
                : Delta(bonusByLvl[lvl + 1], bonusByLvl[lvl]));

            var id = TypeId;
            AssetKeyLarge = NumValue.Map(lvl => $"village.col._{id}._{lvl}.large");
            AssetKeyNormal = NumValue.Map(lvl => $"village.col._{id}._{lvl}.normal");
        }

        /// <summary>
        /// Adds the next level's values to the negated current ones and sums them per bonus. For
        /// example, next {A: 5, B: 2} and current {A: 3, B: 2} give A: 2, while B sums to 0 and is
        /// dropped by the tolerance filter. A bonus present only at the current level comes out
        /// negative.
        /// </summary>
        private List<Pair<SBonus, double>> Delta(List<Pair<SBonus, double>> newValue,
            List<Pair<SBonus, double>> oldValue)
        {
            return newValue
                .Concat(oldValue.Select(p => new Pair<SBonus, double>(p.First, -p.Second)))
                .GroupBy(p => p.First)
                .Select(g => new Pair<SBonus, double>(g.Key, g.Select(p => p.Second).Sum()))
                .Where(p => System.Math.Abs(p.Second) > 0.00001)
                .ToList();
        }

        /// <summary>
        /// Unlike AssetKeyLarge and AssetKeyNormal, this key does not contain the level.
        /// </summary>
        public override string AssetKey(AssetSize size)
        {
            return $"village.col._{TypeId}.{size.Suffix}";
        }

        public override ItemLocation WhereToGet(RejectEntry requirement)
        {
            return new InCollection(this, requirement.Needed.GetSingleValue());
        }
    }
}
