/*
 * Keeps the client's item state in one static registry keyed by type id. InitFromLib must run
 * first. It wraps every library item in its state class, lets each one finish setup, and passes
 * the other library sections to their managers. UpdateState then applies JSON item updates onto
 * those same objects. OfTypeId and ListAll serve lookups to callers such as the cost and
 * requirement checkers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item;
using library.requirements;
using library.requirements.item;
using library.requirements.item.requirementsItem;
using library.root;
using library.settings;
using state.items;
using system.localization;
using ui.layout.windows.journal;
using ui.x.prop;
using UnityEngine;
using utils;
using utils.SimpleJSON;

namespace state {
public static class GameState {
    /// <summary>
    /// Only InitFromLib fills this registry. A library item with a repeated TypeId replaces the
    /// earlier one, because the indexer assigns rather than adds.
    /// </summary>
    static readonly Dictionary<int, Item> Items = new Dictionary<int, Item>();

    public static readonly AVar<string> Name = new AVar<string>(null);

    public static Settings LibSettings;
    /// <summary>
    /// Turns true only as the last step of InitFromLib, so it stays false if any earlier step
    /// throws.
    /// </summary>
    public static bool LibInit = false;


    public static void InitFromLib(LibRoot root) {
        root.Item.ForEach(item => { Items[item.TypeId] = ProcessItem(item); });
        // All items are created before any InitLibItem runs, so an item can look up other items by
        // type id during its setup. Each value is cast to SBaseItem, so every class ProcessItem
        // builds must derive from it.
        Items.Values.ToList().ForEach(item => ((SBaseItem) item).InitLibItem());

        utils.PlayerLevelsInfo.LevelLibData = root.Level;

        LibSettings = root.Settings;

        tutor.runner.Scenarios.Register(root.Tutorial);
        JournalManager.Init(root.Journal);
        skill.SkillLevelManager.Init(root.HeroSkillLevel);

        LibInit = true;
    }


    /// <summary>
    /// Chooses the state class from the library item's type. Any other type throws
    /// ArgumentOutOfRangeException, which aborts InitFromLib before LibInit is set.
    /// </summary>
    static Item ProcessItem(LibraryItem item) {
        switch (item.GetLibraryItemType()) {
            case library.item.LibraryItemType.Quest:
                return new SQuest((library.item.libraryItem.LibraryItemQuest) item);
            case library.item.LibraryItemType.Achievement:
                return new SAchievement((library.item.libraryItem.LibraryItemAchievement) item);
            case library.item.LibraryItemType.Bonus:
                return new SBonus((library.item.libraryItem.LibraryItemBonus) item);
            case library.item.LibraryItemType.Hero:
                return new SHero((library.item.libraryItem.LibraryItemHero) item);
            case library.item.LibraryItemType.HeroSkill:
                return new SSkill((library.item.libraryItem.LibraryItemHeroSkill) item);
            case library.item.LibraryItemType.Resource:
                return new SResource((library.item.libraryItem.LibraryItemResource) item);
            case library.item.LibraryItemType.Refillable:
                return new SRefillable((library.item.libraryItem.LibraryItemRefillable) item);
            case library.item.LibraryItemType.Mission:
                return new SMission((library.item.libraryItem.LibraryItemMission) item);
            case library.item.LibraryItemType.Collection:
                return new SCollection((library.item.libraryItem.LibraryItemCollection) item);
            case library.item.LibraryItemType.Stage:
                return new SStage((library.item.libraryItem.LibraryItemStage) item);
            case library.item.LibraryItemType.Shop:
                return new SShopItem((library.item.libraryItem.LibraryItemShop) item);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }


    /// <summary>
    /// Each entry in items is routed by typeId to its existing object. An unknown id is only
    /// logged, and a failing update is logged as an error, so one bad entry does not stop the rest.
    /// </summary>
    public static void UpdateState(JSONNode node) {
        JSONArray itemsList = node["items"].AsArray;
        foreach (JSONNode itemNode in itemsList) {
            int type = itemNode["typeId"].AsInt;

            try {
                ((SBaseItem) Items[type]).UpdateFromJson(itemNode);
            } catch (KeyNotFoundException) {
                Debug.Log("Key not found " + type);
            } catch (Exception e) {
                Debug.LogError("Item " + type + " not updated: " + e);
            }
        }

        // The name is set only when the name field converts to true, so a node without that field
        // keeps the current name.
        if ((bool) node["name"]) Name.Set(node["name"]);

        // Runs once, after every item and the name have been applied.
        system.stat.DStat.Profile.FlushProfileChanges();
    }

    /// <summary>
    /// Throws KeyNotFoundException for an id that InitFromLib never loaded. UpdateState catches
    /// that same exception.
    /// </summary>
    public static Item OfTypeId(int typeId) {
        return Items[typeId];
    }

    /// <summary>
    /// Returns null instead of throwing when the item exists but is not a T.
    /// </summary>
    public static T OfTypeId<T>(int typeId) where T : Item {
        return OfTypeId(typeId) as T;
    }

    /// <summary>
    /// Keeps every item that is a T or derives from it. The result is an empty list when nothing
    /// matches or before init.
    /// </summary>
    public static List<T> ListAll<T>() where T : Item {
        return Items.Values
            .Select(item => item as T)
            .Where(item => item != null)
            .ToList();
    }
}
}
