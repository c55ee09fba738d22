/*
 * Turns one JSON config node into a typed library item. FromJSON reads the "type" string and picks
 * one of eleven subclasses. Each subclass constructor first runs the base constructor, which
 * copies the shared typeId, type and assetKey values, and then reads its own keys. Each subclass
 * also reports its kind through GetLibraryItemType.
 */
using System;
using library.item.libraryItem;
using utils.SimpleJSON;

namespace library.item
{
    public abstract class LibraryItem
    {
        public readonly int TypeId;
        public readonly string Type, AssetKey;

        public abstract LibraryItemType GetLibraryItemType();
        
        public LibraryItem(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Type = config["type"].Value;
            AssetKey = config["assetKey"].Value;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive: "quest" builds a quest, but "Quest" or " quest"
        /// falls to the default branch. An unknown type throws here instead of returning null.
        /// </summary>
        public static LibraryItem FromJSON(JSONNode config)
        {
            string val = config["type"].Value;
            
            switch (val)
            {
                case "quest": return new LibraryItemQuest(config);
                case "achievement": return new LibraryItemAchievement(config);
                case "bonus": return new LibraryItemBonus(config);
                case "hero": return new LibraryItemHero(config);
                case "heroSkill": return new LibraryItemHeroSkill(config);
                case "resource": return new LibraryItemResource(config);
                case "refillable": return new LibraryItemRefillable(config);
                case "shop": return new LibraryItemShop(config);
                case "mission": return new LibraryItemMission(config);
                case "collection": return new LibraryItemCollection(config);
                case "stage": return new LibraryItemStage(config);
                
                default:
                    // The string cast serializes the whole node into the message, so the offending
                    // entry shows up in the exception text.
                    throw new Exception($"Ignore unssuported type: {val} in `{(string) config}`");
            }
        }
    }
}
