/*
 * Manages a stack of popup windows. Each public method builds a specific popup and pushes it on
 * top, and all but UpdateWindow then log a window-show event through StatEvents with the ids of
 * what was shown. Openers for top-level windows call PopAll first so the new window replaces
 * everything; level-up, info, purchase and notification popups are pushed over whatever is open.
 * Pop closes the top window and PopAll closes them all.
 */
using System;
using System.Collections.Generic;
using api;
using coregame.engine.mission;
using library.item.libraryItem;
using system;
using system.localization;
using system.stat;
using ui.layout;
using ui.layout.windows;
using ui.layout.windows.ahoy;
using ui.layout.windows.config;
using ui.layout.windows.journal;
using ui.layout.windows.lawka;
using ui.x;
using ui.x.prop;
using UnityEngine;
using utils.lang;

namespace ui.managers {
    public static class MWindow {
        /// <summary>
        /// Ordered bottom to top, so the last element is the top window. Only Push, Pop and PopAll
        /// change it.
        /// </summary>
        private static readonly List<Popup> WinStack = new List<Popup>();

        /// <summary>
        /// PlayerInfo, Team and Lawka all open TeamWnd and differ only in the integer passed to it
        /// (0, 1 or 3); HeroInfo passes 1 together with the hero.
        /// </summary>
        public static void PlayerInfo() {
            PopAll();
            Push(new TeamWnd(0));
            StatEvents.Show.Window("PlayerInfo");
        }

        public static void Team() {
            PopAll();
            Push(new TeamWnd(1));
            StatEvents.Show.Window("Team");
        }

        public static void HeroInfo(state.items.SHero hero) {
            PopAll();
            Push(new TeamWnd(1, hero));
            StatEvents.Show.Window("HeroInfo", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        /// <summary>
        /// These popups do not call PopAll, so they stack over the current window. For example, a
        /// hero level-up shown while Team is open is shown at depth 2.
        /// </summary>
        public static void PlayerLevelUp() {
            Push(new AhoyPlayerLevel());
            StatEvents.Show.Window("PlayerLevelUp", new Dictionary<string, object>());
        }

        public static void LevelUp(state.items.SHero hero) {
            Push(new AhoyLevelUp(hero));
            StatEvents.Show.Window("HeroLevelUp", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        public static void MasteryUp(state.items.SHero hero) {
            Push(new AhoyMasteryUp(hero));
            StatEvents.Show.Window("MasteryUp", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        public static void ColLevelUp(state.items.SCollection col) {
            Push(new AhoyColLevelUp(col));
            StatEvents.Show.Window("ColLevelUp", new Dictionary<string, object> { { "collectionId", col.TypeId } });
        }

        public static void SkillUp(state.items.SSkill skill) {
            Push(new AhoySkillUp(skill));
            StatEvents.Show.Window("SkillUp", new Dictionary<string, object> { { "skillId", skill.TypeId } });
        }

        public static void QuestComplete(state.items.SQuest quest, Action handler) {
            Push(new AhoyQuestCompleted(quest, handler));
            StatEvents.Show.Window("QuestCompleted", new Dictionary<string, object> { { "questId", quest.TypeId } });
        }

        public static void NewPirate(state.items.SHero hero) {
            Push(new AhoyNewPirate(hero));
            StatEvents.Show.Window("NewPirate", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        /// <summary>
        /// The event records both the item's id and the id of the missing resource's item, so
        /// missingResource.Item must be set.
        /// </summary>
        public static void MissingMasteryOrLevel(state.items.Item masteryOrLevel, state.reject.RejectEntry missingResource) {
            Push(InfoWindowUtils.MasteryOrLevelMissingResource(masteryOrLevel, missingResource));
            StatEvents.Show.Window("MissingMasteryOrLevel", new Dictionary<string, object> { { "itemId", masteryOrLevel.TypeId }, { "reqId", missingResource.Item.TypeId } });
        }

        public static void SkillInfo(state.items.SSkill skill) {
            Push(InfoWindowUtils.SkillInfo(skill));
            StatEvents.Show.Window("SkillInfo", new Dictionary<string, object> { { "skillId", skill.TypeId } });
        }

        /// <summary>
        /// targetY defaults to 0 and is forwarded to Tooltip as the panel's y position. The event
        /// logs the translated text rather than a key.
        /// </summary>
        public static void Tooltip(L text, double targetY = 0) {
            Push(new Tooltip(text, targetY));
            StatEvents.Show.Window("Tooltip", new Dictionary<string, object> { { "text", text.Translation } });
        }

        public static void SkillRequiredResource(state.items.SSkill skill, state.reject.RejectEntry missingResource) {
            Push(InfoWindowUtils.SkillRequiredResource(skill, missingResource));
            StatEvents.Show.Window("SkillRequiredResource", new Dictionary<string, object> { { "skillId", skill.TypeId }, { "reqId", missingResource.Item.TypeId } });
        }

        /// <summary>
        /// left defaults to false; it is passed to InfoWindowUtils and also recorded in the event.
        /// </summary>
        public static void MissingForCollection(state.reject.RejectEntry missingResource, bool left = false) {
            Push(InfoWindowUtils.ShowCollectionMissingResource(missingResource, left));
            StatEvents.Show.Window("MissingForCollection", new Dictionary<string, object> { { "missingId", missingResource.Item.TypeId }, { "left", left } });
        }

        public static void MissingForHero(state.items.SHero hero) {
            // Builds a RejectEntry from the first entry of the hero's library cost, resolving its
            // type through GameState.OfTypeId, so the hero needs at least one cost entry. It then
            // reuses the collection missing-resource popup with left set to false.
            Push(InfoWindowUtils.ShowCollectionMissingResource(new state.reject.RejectEntry(state.GameState.OfTypeId(hero.LibItem.Cost[0].TypeId), hero.LibItem.Cost[0].Amount), false));
            StatEvents.Show.Window("MissingForHero", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        public static void MissionPreview(state.items.SMission mission) {
            PopAll();
            Push(new MissionWindow(mission));
            StatEvents.Show.Window("MissionPreview", new Dictionary<string, object> { { "missionId", mission.TypeId } });
        }

        public static void Victory(List<R.Objective> goals, List<Pair<int, int>> rewards, int missionId) {
            Push(new AhoyVictory(goals, rewards, missionId));
            // Victory and Defeat log only the event name, with no mission or goal data.
            StatEvents.Show.Window("MissionVictory", new Dictionary<string, object>());
        }

        public static void Defeat(List<R.Objective> goals) {
            Push(new AhoyDefeat(goals));
            StatEvents.Show.Window("MissionDefeat", new Dictionary<string, object>());
        }

        public static void BuySkill(int skillTypeId, Action<int> handler) {
            Push(new BuySkill(skillTypeId, handler));
            StatEvents.Show.Window("BuySkill");
        }

        public static void BuyFood() {
            PopAll();
            Push(new BuyFood());
            StatEvents.Show.Window("BuyFood");
        }

        public static void Collection(state.items.SCollection item, int tab = 0) {
            PopAll();
            Push(new CollectionWindow(item, tab));
            StatEvents.Show.Window("Collection", new Dictionary<string, object> { { "collectionId", item.TypeId } });
        }

        public static void UpdateWindow() {
            PopAll();
            // Clears the stack like the other top-level openers but logs no StatEvents entry.
            Push(new UpdateWindow());
        }

        public static void RpcError(RpcError error) {
            // Order matters here. PopAll removes every window, then the main pane, header and
            // footer are reset to the village, so the error popup opens at depth 1 over a known
            // screen.
            PopAll();
            MMain.Village();
            MHeader.Default();
            MFooter.Navigation(NavigationKind.InVillage);
            Push(new ErrorWindow(error));
            StatEvents.Show.Window("RpcError", new Dictionary<string, object>());
        }

        public static void Config() {
            PopAll();
            Push(new ConfigWindow());
            StatEvents.Show.Window("Config", new Dictionary<string, object>());
        }

        public static void Language() {
            Push(new LanguageWindow());
            StatEvents.Show.Window("Language", new Dictionary<string, object>());
        }

        public static void ChangeName() {
            Push(new ChangeNameWindow());
            StatEvents.Show.Window("ChangeName", new Dictionary<string, object>());
        }

        public static void Quests() {
            PopAll();
            Push(new QuestsWindow());
            StatEvents.Show.Window("Quests", new Dictionary<string, object>());
        }

        public static void RubiesPurchased(StoreBillingItem item) {
            // The first argument is the fixed value 2, whereas ShopItemPurchased passes the
            // reward's own type id. The amount comes from the server billing's multiplied amount.
            Push(new SomethingPurchasedWindow(2, item.ServerBilling.MultipliedAmount));
            StatEvents.Show.Window("RubiesPurchased", new Dictionary<string, object> { { "billingId", item.StoreId } });
        }

        public static void ShopItemPurchased(LibraryItemShop shopItem) {
            Push(new SomethingPurchasedWindow(shopItem.ResultReward.TypeId, shopItem.ResultReward.Amount));
            StatEvents.Show.Window("ShopItemPurchased", new Dictionary<string, object> { { "shopItemId", shopItem.TypeId } });
        }

        public static void Notify(L title, L message) {
            Push(new NotifyWindow(title, message));
            // Records the message's Key rather than its translation, unlike Tooltip.
            StatEvents.Show.Window("Notify", new Dictionary<string, object> { { "Message", message.Key } });
        }

        public static void NoRubies() {
            Push(new NoRubiesWindow());
            StatEvents.Show.Window("NoRubies", new Dictionary<string, object>());
        }

        public static void Lawka() {
            PopAll();
            Push(new TeamWnd(3));
            StatEvents.Show.Window("Lawka", new Dictionary<string, object>());
        }

        public static void RubyLawka() {
            Push(new RubyLawkaWindow());
            StatEvents.Show.Window("RubyLawka", new Dictionary<string, object>());
        }

        public static void Journal() {
            PopAll();
            Push(new EventsWindow());
            StatEvents.Show.Window("Journal", new Dictionary<string, object>());
        }

        private static void Push(Popup popup) {
            // Shows the popup at depth Count + 1 before adding it, so depths start at 1 and each
            // push sits one above the top. Pushing onto a stack of two gives depth 3.
            popup.Show(WinStack.Count + 1);
            WinStack.Add(popup);
        }

        public static void Pop() {
            if (WinStack.Count == 0) {
                return;
            }

            Popup old = WinStack[WinStack.Count - 1];
            // Removes the top entry before destroying it, so the list never holds a destroyed
            // popup. An empty stack returns without doing anything.
            WinStack.RemoveAt(WinStack.Count - 1);
            old.Destroy();
        }

        public static void PopAll() {
            // Destroys popups in list order, bottom to top, then clears the list, so the next Push
            // starts again at depth 1.
            WinStack.ForEach(w => w.Destroy());
            WinStack.Clear();
        }
    }
}
