/*
 * Builds a fixed-size window that lists the quests available when it is built, each as a
 * collapsible card, and sends the card's button either to completing the quest or to a screen
 * where its first condition can be advanced. WindowContent filters GameState's quests with
 * IsAvailable and turns each one into a card with DrawQuest. Each card takes the values it shows
 * from the quest's Collapsed, Progress and NumValue through Map. BeginQuest picks a destination
 * from the condition's event kind and subtype, and in most branches calls MWindow.PopAll before
 * opening it. Kinds it does not handle throw ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using library.eventCondition;
using library.eventCondition.eventCondition;
using library.rangedReward;
using state;
using state.items;
using state.wheretoget;
using ui.layout.resource;
using ui.layout.windows.basic;

using ui.managers;
using ui.q.lego;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.raw;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;
using UnityEngine.UI;
using U = ui.x.support.U;
using Events = library.eventCondition.eventCondition.EventConditionEvents;
using spend = library.eventCondition.eventCondition.spend;
using earn = library.eventCondition.eventCondition.earn;
using complete = library.eventCondition.eventCondition.complete;
using L = system.localization.L;

namespace ui.layout.windows {
  public class QuestsWindow : UntabbedWindowBase {
    public QuestsWindow() : base() {
    }

    protected override int Width() { return 704; }
    protected override int Height() { return 810; }
    protected override L Title() { return L.Wnd.Title.Quests; }

    /// <summary>
    /// The quest list is filtered and copied with ToArray only when the content is built, so
    /// availability is checked at that moment and not again.
    /// </summary>
    protected override XObj WindowContent() {
      return X.ScrollBox()[
        X.VDiv(U.Parent, null, null, 12, 12, 12, 12, spacing: 12)[
          GameState.ListAll<SQuest>()
            .Where(q => q.IsAvailable())
            .Select(DrawQuest)
            .ToArray()
        ]
      ];
    }

    private static XObj DrawQuest(SQuest quest) {
      // The new and completed markers share one anchor and offset and are shown by separate flags.
      // The whole header row toggles collapse through a transparent button at z 1. The progress
      // bar divides as a double, so 3 of 10 gives 0.3 and not 0.
      return Area.Light()[
        X.ImgFixed("ui.marker.new", quest.ShowNewMarker, null, null, 0, 0, 0, 0, Anchor.RightTop, Anchor.Middle, 76, -2),
        X.ImgFixed("ui.marker.exclaim", quest.ShowCompletedMarker, null, null, 0, 0, 0, 0, Anchor.RightTop, Anchor.Middle, 76, -2),
        X.VDiv(U.Parent, U.Content, spacing: 12)[
          X.HDiv(spacing: 18)[
            Frame.Small(quest.LibItem.AssetKey),
            Txt.AccentLeft(quest.Name()),
            X.BtnFixed(quest.Collapsed.Map(v => v ? "ui.btn.down" : "ui.btn.up"), quest.ToggleCollapsed, name: "[Btn]"),
            X.BtnFixed("ui.shade.white00", quest.ToggleCollapsed, null, U.Parent, U.Parent, z: 1) // large invisible btn to capture clicks
          ],
          X.VDiv(U.Parent, U.Content, spacing: 8, show: quest.Collapsed.Not())[
            Txt.NormalMultiline(quest.Description()),
            X.HDiv(U.Parent, U.Content, spacing: 6)[
              X.ProgressBar(292, quest.Progress.Map(v => v/(double)quest.LibItem.RequiredAmount)),
              WinBlock.FillSpacer(),
              Txt.Accent(quest.Progress.CastToT()),
              Txt.Accent(L.Fixed("/")),
              Txt.Accent((L)quest.LibItem.RequiredAmount),
              Btn.AlwaysGreen(quest.NumValue.Map(v => v >= SQuest.REWARD_READY ? L.Btn.Quest.Complete : L.Btn.Quest.Start), () => {
                // Only a NumValue exactly equal to REWARD_READY completes the quest through
                // RpcLock. Any other value navigates using the first condition alone, while the
                // label switches to Complete at any value of REWARD_READY or more.
                if (quest.NumValue.Get() == SQuest.REWARD_READY) RpcLock.CompleteQuest(quest);
                else BeginQuest(quest.LibItem.Conditions[0]);
              }, 200)
            ],
            Txt.Accent(L.Wnd.Mission.Rewards),
            X.HDiv(U.Parent, U.Content, spacing: 48)[quest.LibItem.Rewards.Select(item => X.VDiv(U.Content, spacing: 6)[
              Frame.SmallWithTooltip(GameState.OfTypeId(item.TypeId)),
              X.Div()[
                Txt.Accent((L)item.Max)
              ]
            ]).ToArray()]
          ]
        ]
      ];
    }

    /// <summary>
    /// Each branch either opens one destination or, when nothing suitable is found, does nothing
    /// and leaves the current windows open.
    /// </summary>
    private static void BeginQuest(EventCondition condition) {
      switch (condition.EventConditionEvents) {
        case Events.Spend:
          var typeId = ((EventConditionSpend)condition).TypeId;
          // Refillable spend conditions have no destination.
          if (((EventConditionSpend)condition).Type == spend.SpendType.Refillable) {
            break;
          }
          // These two type ids open MWindow.Lawka; every other resource goes through the tag check
          // below.
          if (typeId == 3 || typeId == 2) {
            MWindow.PopAll();
            MWindow.Lawka();
          } else {
            var res = GameState.OfTypeId<SResource>(typeId);
            var tags = res.LibItem.Tags;
            // Only resources tagged consumable lead anywhere, and the mission search then uses the
            // gold id whatever the resource is. The first mission returned is previewed.
            if (tags.Contains("consumable")) {
              var missions = MissionFinder.FindRelevantMissions(PermanentId.IdGold);
              if (missions.Count > 0) {
                MWindow.PopAll();
                MWindow.MissionPreview(missions[0]);
              }
            }
          }
          break;
        case Events.Earn:
          earn.EarnType type = ((EventConditionEarn) condition).Type;
          typeId = ((EventConditionEarn) condition).TypeId;
          switch (type) {
            case earn.EarnType.Resource:
              // A player-level target is redirected to gold missions, while other resource ids are
              // searched as they are. With no missions found, nothing opens.
              var missions = MissionFinder.FindRelevantMissions(typeId == PermanentId.IdPlayerLevel ? PermanentId.IdGold : typeId);
              if (missions.Count > 0) {
                MWindow.PopAll();
                MWindow.MissionPreview(missions[0]);
              }
              break;
            case earn.EarnType.Refillable:
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
          break;
        case Events.Complete:
          typeId = ((EventConditionComplete) condition).TypeId;
          complete.CompleteType completeType = ((EventConditionComplete) condition).Type;
          switch (completeType) {
            case complete.CompleteType.Mission:
              // A type id of -1 means no particular mission and opens region map 4 instead.
              if (typeId == -1) {
                MWindow.PopAll();
                MMain.RegionMap(4);
                break;
              }
              var mission = GameState.OfTypeId<SMission>(typeId);
              // An unavailable mission opens nothing, and PopAll is skipped.
              if (mission.IsAvailable()) {
                MWindow.PopAll();
                MWindow.MissionPreview(mission);
              }
              break;
            case complete.CompleteType.CollectionLevel:
              MWindow.PopAll();
              MWindow.Collection(GameState.OfTypeId<SCollection>(typeId));
              break;
            case complete.CompleteType.SkillUpgrade:
              var skill = GameState.OfTypeId<SSkill>(typeId);
              // The first hero whose Skills contains this skill is shown. With no such hero,
              // nothing opens.
              var hero = GameState.ListAll<SHero>().Find(h => h.Skills.Contains(skill));
              if (hero != null) {
                MWindow.PopAll();
                MWindow.HeroInfo(hero);
              }
              break;
            case complete.CompleteType.HeroTierUpgrade:
            case complete.CompleteType.HeroLevel:
              MWindow.PopAll();
              // A type id of -1 opens the team screen instead of one hero's info.
              if (typeId == -1) {
                MWindow.Team();
              } else {
                MWindow.HeroInfo(GameState.OfTypeId<SHero>(typeId));
              }
              break;
            case complete.CompleteType.Level:
              MWindow.PopAll();
              MWindow.PlayerInfo();
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
          break;
        case Events.Coregame:
          MWindow.PopAll();
          MMain.StageMap();
          break;
        case Events.Facebook:
          // Unlike the other branches, this opens Config without calling PopAll first.
          MWindow.Config();
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
