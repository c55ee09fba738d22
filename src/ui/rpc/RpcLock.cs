/*
 * Wraps each server request that the game's windows make in one pattern. MOverlay.Spinner is
 * called before the request to R, and MOverlay.Unspinner is called first in both the success and
 * the error callback, so each Spinner is matched by one Unspinner however the request ends. Every
 * error goes to MWindow.RpcError. A success opens the windows that fit the action, and quest and
 * mission completions also send a StatEvents record. StartMission takes the server's attempt id
 * into CoreSandbox, and CompleteMission sends an attempt id and the list of moves to R.EndMission.
 */
using System;
using System.Collections.Generic;
using api;
using library.item.libraryItem;
using state.items;
using state.utils;
using system.stat;
using ui.layout.core;
using ui.managers;

namespace ui.rpc {
    public static class RpcLock {
        public static void BuyHero(SHero hero) {
            MOverlay.Spinner();
            R.BuyHero(hero.TypeId, ans => {
                MOverlay.Unspinner();
                // PopAll runs first, then Team and NewPirate are opened in that order.
                MWindow.PopAll();
                MWindow.Team();
                MWindow.NewPirate(hero);
            }, err => {
                MOverlay.Unspinner();
                MWindow.RpcError(err);
            });
        }

        public static void UpgradeHeroLevel(SHero hero) {
            MOverlay.Spinner();
            R.UpgradeHeroLevel(hero.TypeId, ans => {
                MOverlay.Unspinner();
                // ans is a bool. When it is false, no window opens and no error is shown; only the
                // spinner is removed.
                if (ans) {
                    MWindow.LevelUp(hero);
                }
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void UpgradeHeroTier(SHero hero) {
            MOverlay.Spinner();
            R.UpgradeTier(hero.TypeId, ans => {
                MOverlay.Unspinner();
                // As in UpgradeHeroLevel, a false answer opens nothing.
                if(ans){
                    MWindow.MasteryUp(hero);
                }
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void UpgradeHeroSkill(SSkill skill) {
            MOverlay.Spinner();
            R.HeroSkillUpgrade(skill.TypeId, ans => {
                MOverlay.Unspinner();
                // A false answer leaves the UI unchanged apart from removing the spinner.
                if (ans) {
                    MWindow.SkillUp(skill);
                }
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void CompleteQuest(SQuest quest) {
            MOverlay.Spinner();
            // The result is ignored here. The same call is made again in the QuestComplete
            // callback, where a true result opens PlayerLevelUp.
            PlayerLevelsInfo.SetAndCheckPlayerLevel();
            R.QuestComplete(quest.TypeId, ans => {
                MOverlay.Unspinner();
                MWindow.PopAll();
                MWindow.Quests();
                // The callback given to QuestComplete checks the player level again and opens
                // PlayerLevelUp only when that check returns true.
                MWindow.QuestComplete(quest, () => {
                    if (PlayerLevelsInfo.SetAndCheckPlayerLevel()) {
                        MWindow.PlayerLevelUp();
                    }
                });
                // The stat is recorded only on success, after the windows have been opened.
                StatEvents.Complete.Quest(quest.TypeId);
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void CollectionUpgrade(SCollection collection, Action handler) {
            MOverlay.Spinner();
            R.CollectionUpgrade(collection.TypeId, result => {
                MOverlay.Unspinner();
                // The caller's handler runs before ColLevelUp opens. The server result is not
                // read.
                handler();
                MWindow.ColLevelUp(collection);
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void BuyInLawka(LibraryItemShop item) {
            MOverlay.Spinner();
            R.BuyInLawka(item.TypeId, ans => {
                MOverlay.Unspinner();
                MWindow.ShopItemPurchased(item);
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void BuyFood(int amount) {
            MOverlay.Spinner();
            R.BuyFood(amount, ans => {
                // A success shows nothing beyond removing the spinner.
                MOverlay.Unspinner();
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }


        public static void StartMission(int missionId) {
            MOverlay.Spinner();
            R.StartMission(missionId, resp => {
                MOverlay.Unspinner();
                MWindow.PopAll();
                // CoreSandbox is built after the windows are popped, from the attempt id and
                // config the server returned, with missionId passed through unchanged.
                new CoreSandbox(resp.AttemptId, missionId, resp.Config);
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void CompleteMission(int missionId, int attemptId, List<string> moves) {
            // Here the level call comes before Spinner, while CompleteQuest makes it after
            // Spinner; its result is ignored in both.
            PlayerLevelsInfo.SetAndCheckPlayerLevel();
            MOverlay.Spinner();
            R.EndMission(attemptId, moves, resp => {
                MOverlay.Unspinner();
                // Victory gets the objectives, the reward and missionId, while Defeat gets only
                // the objectives.
                if (resp.Victory) {
                    MWindow.Victory(resp.Objectives, resp.Reward, missionId);
                } else { 
                    MWindow.Defeat(resp.Objectives);
                }
                // This is sent for both outcomes, with the victory flag.
                StatEvents.Complete.Mission(missionId, resp.Victory);
            }, error => {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }
    }
}
