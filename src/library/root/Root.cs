/*
 * Turns the top-level library JSON into typed objects. LibRoot walks each top-level section
 * (items, billing, tutorial, hero levels, hero skill levels, settings, user levels, journal) and
 * hands every entry to the constructor or FromJSON factory of its type, which reads its own fields
 * in turn. BillingItem and CostItem, also defined here, are leaf records used by billing and by
 * the cost lists under settings. All fields are readonly and set only in the constructors. An
 * exception from any nested parser, such as an unknown tutorial type, escapes from the LibRoot
 * constructor, so no partially built root is returned.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using library.heroLevelData;
using library.heroSkillLevel;
using library.item;
using library.reward;
using library.root.billingItem;
using library.root.rootJournal;
using library.root.rootJournal.rootJournalComments;
using library.root.rootLevel;
using library.settings;
using library.tutorialItem;
using utils.SimpleJSON;

namespace library.root {
    
    /// <summary>
    /// One purchasable store entry: store id, price, the reward granted, a marker, a bonus, a
    /// default value and an asset key.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class BillingItem {
        public readonly int Id;
        public readonly string StoreId;
        public readonly float Price;
        public readonly Reward Reward;
        public readonly BillingItemMarker BillingItemMarker;
        public readonly float Bonus;
        public readonly int Default;
        public readonly string AssetKey;

        public BillingItem(JSONNode config) {
            Id = config["id"].AsInt;            
            StoreId = config["storeId"].Value;
            Price = config["price"].AsFloat;
            Reward = new Reward(config["reward"]);
            // Enum.Parse with ignoreCase true accepts the marker name in any letter case; a name
            // that matches no enum member throws ArgumentException, which stops the surrounding
            // LibRoot construction.
            BillingItemMarker = (BillingItemMarker) Enum.Parse(typeof(BillingItemMarker), config["marker"], true);
            Bonus = config["bonus"].AsFloat;
            Default = config["default"].AsInt;
            AssetKey = config["assetKey"].Value;
        }
    }

    /// <summary>
    /// A type id paired with an integer amount; it is used for the name-change, food and in-battle
    /// cost lists under Settings.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CostItem {
        public readonly int TypeId;
        public readonly int Amount;

        public CostItem(JSONNode config) {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
    
    /// <summary>
    /// Root of the parsed library; each list field mirrors one top-level JSON array, and Settings
    /// mirrors the single "settings" object.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class LibRoot  {
        public readonly List<LibraryItem> Item;
        public readonly List<BillingItem> Billing;
        public readonly List<TutorialItem> Tutorial;
        public readonly List<HeroLevelData> HeroLevel;
        public readonly List<HeroSkillLevel> HeroSkillLevel;
        public readonly Settings Settings;
        public readonly List<UserLevel> Level;
        public readonly List<JournalItem> Journal;

        public LibRoot(JSONNode config) {
            Item = new List<LibraryItem>();
            JSONArray itemsArrayJson = config["item"].AsArray;
            foreach (JSONNode item in itemsArrayJson) {
                // Item entries go through LibraryItem.FromJSON, which picks the concrete item
                // type; a null result is skipped rather than stored.
                LibraryItem libraryItem = LibraryItem.FromJSON(item);
                if (libraryItem != null) {
                    Item.Add(libraryItem);
                }
            }

            Billing = new List<BillingItem>();
            JSONArray billingArrayJson = config["billing"].AsArray;
            foreach (JSONNode billing in billingArrayJson) {
                BillingItem billingItem = new BillingItem(billing);
                if (billingItem != null) {
                    Billing.Add(billingItem);
                }
            }

            Tutorial = new List<TutorialItem>();
            JSONArray tutorialArrayJson = config["tutorial"].AsArray;
            foreach (JSONNode tutorial in tutorialArrayJson) {
                // Tutorial entries are dispatched on their "type" string by TutorialItem.FromJSON.
                // That factory throws for a name it does not know, so one bad tutorial entry fails
                // the whole root.
                TutorialItem tutorialItem = TutorialItem.FromJSON(tutorial);
                if (tutorialItem != null) {
                    Tutorial.Add(tutorialItem);
                }
            }

            HeroLevel = new List<HeroLevelData>();
            JSONArray heroLevelArrayJson = config["heroLevel"].AsArray;
            foreach (JSONNode heroLevel in heroLevelArrayJson) {
                HeroLevelData heroLevelData = new HeroLevelData(heroLevel);
                if (heroLevelData != null) {
                    HeroLevel.Add(heroLevelData);
                }
            }

            HeroSkillLevel = new List<HeroSkillLevel>();
            JSONArray heroSkillLevelArrayJson = config["heroSkillLevel"].AsArray;
            foreach (JSONNode heroSkillLevel in heroSkillLevelArrayJson) {
                HeroSkillLevel heroSkillLevelData = new HeroSkillLevel(heroSkillLevel);
                if (heroSkillLevelData != null) {
                    HeroSkillLevel.Add(heroSkillLevelData);
                }
            }

            // Settings is a single object rather than an array, so it is built directly from the
            // node.
            Settings = new Settings(config["settings"]);
            
            Level = new List<UserLevel>();
            JSONArray levelArrayJson = config["level"].AsArray;
            foreach (JSONNode level in levelArrayJson) {
                UserLevel userLevel = new UserLevel(level);
                if (userLevel != null) {
                    Level.Add(userLevel);
                }
            }

            Journal = new List<JournalItem>();
            JSONArray journalArrayJson = config["journal"].AsArray;
            foreach (JSONNode journal in journalArrayJson) {
                JournalItem journalItem = new JournalItem(journal);
                if (journalItem != null) {
                    Journal.Add(journalItem);
                }
            }
        }
    }


}
