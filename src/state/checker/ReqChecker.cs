/*
 * Checks a Requirements list against the current item state and produces one RejectEntry per
 * entry, either as a Prop or as a value built now. CheckAny sends each entry by type to a checker
 * that finds its item through GameState.OfTypeId. The checkers differ mainly in which required
 * field is passed to RejectEntry. Hero entries yield default(T), which the list builders drop and
 * CheckSingleOk counts as met. Count requirements gather the level or tier of every hero and hand
 * those values to CheckCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.requirements;
using library.requirements.item;
using library.requirements.item.requirementsItem;
using state.items;
using state.reject;
using ui.x.prop;
using utils;

namespace state.checker {

public static partial class ReqChecker {

    /// <summary>
    /// Used as an extension method. Entries that come back null are dropped, so the result can be
    /// shorter than requirements.Items.
    /// </summary>
    public static List<Prop<RejectEntry>> CreatePropChecker(this Requirements requirements) {
        return requirements.Items
            .Select(item => CheckAny<Prop<RejectEntry>>(item, true))
            .Where(item => item != null)
            .ToList();
    }

    /// <summary>
    /// Works like CreatePropChecker, but builds each entry once from current values, for one-off
    /// checks.
    /// </summary>
    public static List<RejectEntry> Check(Requirements requirements) {
        return requirements.Items
            .Select(item => CheckAny<RejectEntry>(item, false))
            .Where(item => item != null)
            .ToList();
    }

    /// <summary>
    /// Combines the per-entry props into one bool prop that is true while no entry is rejected.
    /// With no remaining entries, TrueForAll gives true.
    /// </summary>
    public static Prop<bool> CheckOkProp(Requirements requirements) {
        return AList<RejectEntry>
            .Of(requirements.Items
                .Select(item => CheckAny<Prop<RejectEntry>>(item, true))
                .Where(item => item != null)
                .ToList()
            )
            .Map((List<RejectEntry> l) => l.TrueForAll(r => !r.Rejected));
    }

    /// <summary>
    /// All stops at the first rejected entry and returns true for an empty list, so having no
    /// requirements counts as met.
    /// </summary>
    public static bool CheckOk(Requirements requirements) {
        return requirements.Items
            .All(CheckSingleOk);
    }

    /// <summary>
    /// A null entry, as returned for a Hero requirement, compares as not true and counts as met.
    /// Only an entry whose Rejected is true fails.
    /// </summary>
    public static bool CheckSingleOk(RequirementsItem item) {
        return CheckAny<RejectEntry>(item, false)?.Rejected != true;
    }


    /// <summary>
    /// Returns null for a Hero requirement.
    /// </summary>
    public static Prop<RejectEntry> CreateSinglePropChecker(RequirementsItem item) {
        return CheckAny<Prop<RejectEntry>>(item, true);
    }

    /// <summary>
    /// Returns a plain RejectEntry built once, not a prop. For a Hero requirement it returns null.
    /// </summary>
    public static RejectEntry CreateSingleInstantPropChecker(RequirementsItem item) {
        return CheckAny<RejectEntry>(item, false);
    }


    /// <summary>
    /// The caller's T must agree with autoProp: Prop&lt;RejectEntry&gt; when it is true and
    /// RejectEntry when it is false, or the object casts in the checkers throw. An unhandled type
    /// throws ArgumentOutOfRangeException with requirement.Type as its parameter name.
    /// </summary>
    static T CheckAny<T>(RequirementsItem requirement, bool autoProp) {
        switch (requirement.GetRequirementsItemType()) {
            case RequirementsItemType.Resource:
                return CheckResource<T>((RequirementsItemResource) requirement, autoProp);
            case RequirementsItemType.HeroLevel:
                return CheckHeroLevel<T>((RequirementsItemHeroLevel) requirement, autoProp);
            case RequirementsItemType.HeroTier:
                return CheckHeroTier<T>((RequirementsItemHeroTier) requirement, autoProp);
            case RequirementsItemType.Hero:
                return default(T);
            case RequirementsItemType.HeroLevelCount:
                return CheckLevelCount<T>((RequirementsItemHeroLevelCount) requirement, autoProp);
            case RequirementsItemType.HeroTierCount:
                return CheckTierCount<T>((RequirementsItemHeroTierCount) requirement, autoProp);
            case RequirementsItemType.Collection:
                return CheckCollection<T>((RequirementsItemCollection) requirement, autoProp);
            case RequirementsItemType.Refillable:
                return CheckRefillable<T>((RequirementsItemRefillable) requirement, autoProp);
            case RequirementsItemType.Mission:
                return CheckMission<T>((RequirementsItemMission) requirement, autoProp);
            case RequirementsItemType.Stage:
                return CheckStage<T>((RequirementsItemStage) requirement, autoProp);
            case RequirementsItemType.Quest:
                return CheckQuest<T>((RequirementsItemQuest) requirement, autoProp);
            default:
                throw new ArgumentOutOfRangeException(requirement.Type);
        }
    }

    /// <summary>
    /// The threshold is Amount. The lookup throws KeyNotFoundException if TypeId was never loaded.
    /// </summary>
    static T CheckResource<T>(RequirementsItemResource required, bool autoProp) {
        Item sItem = GameState.OfTypeId(required.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Amount))
            : (T) (object) new RejectEntry(sItem, required.Amount);
    }

    /// <summary>
    /// Built the same way as a resource check: the refillable item is compared against Amount.
    /// </summary>
    static T CheckRefillable<T>(RequirementsItemRefillable required, bool autoProp) {
        Item sItem = GameState.OfTypeId(required.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Amount))
            : (T) (object) new RejectEntry(sItem, required.Amount);
    }


    /// <summary>
    /// TypeId must name an SHero. The entry is built on the hero's Level sub-item, compared with
    /// required.Level.
    /// </summary>
    static T CheckHeroLevel<T>(RequirementsItemHeroLevel required, bool autoProp) {
        SLevel sItem = GameState.OfTypeId<SHero>(required.TypeId).Level;
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Level))
            : (T) (object) new RejectEntry(sItem, required.Level);
    }

    /// <summary>
    /// TypeId must name an SHero. The entry is built on the hero's Tier sub-item, compared with
    /// required.Tier.
    /// </summary>
    static T CheckHeroTier<T>(RequirementsItemHeroTier required, bool autoProp) {
        STier sItem = GameState.OfTypeId<SHero>(required.TypeId).Tier;
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Tier))
            : (T) (object) new RejectEntry(sItem, required.Tier);
    }

    /// <summary>
    /// For a collection, the required Level is the value given to RejectEntry.
    /// </summary>
    static T CheckCollection<T>(RequirementsItemCollection required, bool autoProp) {
        Item sItem = GameState.OfTypeId(required.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Level))
            : (T) (object) new RejectEntry(sItem, required.Level);
    }

    /// <summary>
    /// For a mission, the Completed field is the value given to RejectEntry.
    /// </summary>
    static T CheckMission<T>(RequirementsItemMission required, bool autoProp) {
        Item sItem = GameState.OfTypeId(required.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Completed))
            : (T) (object) new RejectEntry(sItem, required.Completed);
    }

    /// <summary>
    /// For a stage, the Unlocked field is the value given to RejectEntry.
    /// </summary>
    static T CheckStage<T>(RequirementsItemStage required, bool autoProp) {
        Item sItem = GameState.OfTypeId(required.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.Unlocked))
            : (T) (object) new RejectEntry(sItem, required.Unlocked);
    }

    /// <summary>
    /// For a quest, the required State is the value given to RejectEntry.
    /// </summary>
    static T CheckQuest<T>(RequirementsItemQuest required, bool autoProp) {
        Item sItem = GameState.OfTypeId(required.TypeId);
        return autoProp
            ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, required.State))
            : (T) (object) new RejectEntry(sItem, required.State);
    }

    /// <summary>
    /// In prop mode, each hero's Level prop is combined into one AList, and CheckCount runs on the
    /// list of their levels with the required Level and Count. The instant branch reads each level
    /// once with Get. Both branches return CheckCount's result through the object cast.
    /// </summary>
    static T CheckLevelCount<T>(RequirementsItemHeroLevelCount req, bool autoProp) {
        if (autoProp) {
            AList<int> vars = AList<int>
                .Of(GameState
                    .ListAll<SHero>()
                    .Select<SHero, Prop<int>>(h => h.Level.NumValue)
                    .ToList()
                );

            return (T) (object) vars.Map((List<int> l) => CheckCount(l, req.Level, req.Count));
        }

        // Reads every hero's current level once, in the order ListAll yields them.
        List<int> actual = GameState
            .ListAll<SHero>()
            .Select(h => h.Level.NumValue.Get())
            .ToList();

        return (T) (object) CheckCount(actual, req.Level, req.Count);
    }

    /// <summary>
    /// Mirrors CheckLevelCount, but over hero tiers and compared against the required Tier and
    /// Count.
    /// </summary>
    static T CheckTierCount<T>(RequirementsItemHeroTierCount req, bool autoProp) {
        if (autoProp) {
            AList<int> vars = AList<int>
                .Of(GameState
                    .ListAll<SHero>()
                    .Select<SHero, Prop<int>>(h => h.Tier.NumValue)
                    .ToList()
                );

            return (T) (object) vars.Map((List<int> l) => CheckCount(l, req.Tier, req.Count));
        }

        List<int> actual = GameState
            .ListAll<SHero>()
            .Select(h => h.Tier.NumValue.Get())
            .ToList();

        return (T) (object) CheckCount(actual, req.Tier, req.Count);
    }
}
}
