/*
 * Treats a hero's tier as an item whose numeric value, read from the "tier" JSON field, indexes an
 * Upgradable over the library tier list to give next-tier requirements and costs. The upgrade
 * resource is taken from the tiers' cost entries, and where-to-get lookups are handed to it; the
 * tier is displayed as a letter.
 */
using System.Linq;
using library.item.libraryItem;
using state.assetkey;
using state.reject;
using state.utils;
using state.wheretoget;
using ui.x.prop;
using JetBrains.Annotations;
using library.item.libraryItem.heroTiers;
using library.requirements;
using library.root;
using system.localization;
using utils.SimpleJSON;

namespace state.items
{
    public class STier : SBaseItem<LibraryItemHero>
    {
        public Prop<int> NextTierCost;
        public Upgradable<HeroTier> TierInfo;
        public Item TierResource;

        public STier([NotNull] LibraryItemHero libItem) : base(libItem) {}

        public override void InitLibItem()
        {
            TierInfo = new Upgradable<HeroTier>(
                LibItem.Tiers,
                tier => tier.TierLevel,
                NumValue,
                tier => tier.Requirements,
                tier => tier.UpgradeCost
            );
            
            // Uses the TypeId of the first cost item found across all tiers; First throws if no
            // tier has any upgrade cost.
            TierResource = GameState.OfTypeId(LibItem.Tiers.SelectMany(tier => tier.UpgradeCost).First().TypeId);
            
            // Zero at max tier or when the next tier has no cost; otherwise the first cost entry's
            // single value, such as an interval's minimum.
            NextTierCost = TierInfo.NextLevelCost
                .Map(cost => cost.Count == 0 ? 0 : cost[0].Needed.GetSingleValue());
        }

        public override void UpdateFromJson(JSONNode node)
        {
            NumValue.Set(node["tier"].AsInt);
        }

        public override string AssetKey(AssetSize size)
        {
            return "res.mastery." + size.Suffix;
        }

        public override L Name()
        {
            return L.Item.Mastery.Name;
        }

        public override L Description()
        {
            return L.Item.Mastery.Description;
        }

        protected override Prop<L> FormatValue(Prop<int> source)
        {
            return source.Map(L.Hero.Tier.Letter);
        }

        public override ItemLocation WhereToGet(RejectEntry requirement)
        {
            return TierResource.WhereToGet(requirement);
        }
    }
}
