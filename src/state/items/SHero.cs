/*
 * Represents a hero made of a level part and a tier part, fills four skill slots from the hero's
 * library tiers, and reflects team membership from local storage. UpdateFromJson passes the node
 * to both parts and sends a statistics event for whichever value changed. A static, lazily built
 * prop lists all heroes, with owned ones first.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroTiers;
using system.stat;
using ui.x.prop;
using utils.SimpleJSON;
using utils.lang;

namespace state.items
{
    public class SHero : SBaseItem<LibraryItemHero>
    {
        private static Prop<List<SHero>> _ordered;
        public readonly SSkill[] Skills = new SSkill[4];
        public Prop<bool> IsInTeam;
        public SLevel Level;
        public STier Tier;

        public SHero(LibraryItemHero libItem) : base(libItem)
        {
            Level = new SLevel(libItem);
            Tier = new STier(libItem);
        }

        /// <summary>
        /// Built on the first call and then shared by every caller, so the set of heroes is the one
        /// that ListAll returned at that moment. Heroes with level above 0 sort first, because
        /// false orders before true; within each group they sort by library Sorting.
        /// </summary>
        public static Prop<List<SHero>> GetOrdered()
        {
            if (_ordered == null)
            {
                var heroes = GameState.ListAll<SHero>();
                var precessed = heroes.Select(v =>
                    v.Level.NumValue.Map(l => new Pair<bool, SHero>(l > 0, v))).ToList();
                var asProp = AList<Pair<bool, SHero>>.Of(precessed);
                _ordered = asProp.Map(source => source
                    .OrderBy(el => !el.First)
                    .ThenBy(el =>  el.Second.LibItem.Sorting)
                    .Select(e => e.Second)
                    .ToList());
            }
            return _ordered;
        }

        public void ToggleInTeam()
        {
            system.storage.TeamManager.SetInTeamValue(TypeId, !IsInTeam.Get());
        }

        public override void InitLibItem()
        {
            Level.InitLibItem();
            Tier.InitLibItem();

            foreach (HeroTier tier in LibItem.Tiers)
            {
                // TierLevel 1 to 4 fills slots 0 to 3; a value outside that range throws.
                Skills[tier.TierLevel - 1] = GameState.OfTypeId<SSkill>(tier.SkillId);
            }

            IsInTeam = system.storage.LocalStorage.Team.Map(t => t.Contains(TypeId));
        }

        public override void UpdateFromJson(JSONNode node)
        {
            // Values are captured before the update so that changes can be detected; unlike
            // collections, a decrease also sends an event.
            var curLevel = Level.NumValue.Get();
            var curTier = Tier.NumValue.Get();
            Level.UpdateFromJson(node);
            Tier.UpdateFromJson(node);
            if (Level.NumValue.Get() != curLevel)
            {
                StatEvents.Complete.HeroLevel(TypeId, Level.NumValue.Get());
            }

            if (Tier.NumValue.Get() != curTier)
            {
                StatEvents.Complete.HeroTier(TypeId, Tier.NumValue.Get());
            }
        }
    }
}
