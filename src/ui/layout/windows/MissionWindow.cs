/*
 * Builds the mission window and its team-selection page. The first page shows the mission NPC, a
 * description bubble that opens the full text as a tooltip, the goal list, min–max ranges for the
 * gold, experience and team XP rewards, and a grid of every other reward type. Continue pushes the
 * team page and switches header and footer to mission preview. The team page lists heroes with a
 * tier above zero. Its start button sends the mission's type id, gated by the attempt cost when
 * one exists. Back and close both restore the default header and the navigation footer.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem.missionGoals;
using library.rangedReward;
using state;
using state.assetkey;
using state.items;
using system.localization;
using tutor.tag;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using U = ui.x.support.U;

namespace ui.layout.windows {
	public class MissionWindow : UntabbedWindowBase {
		/// <summary>
		/// These three reward type ids get their own min–max rows and are filtered out of the
		/// chance grid, so a type id added here moves from one column to the other.
		/// </summary>
		private const int GoldTypeId = 3;
		private const int ExperienceTypeId = 1;
		private const int TeamXpTypeId = 16;

		private readonly SMission _mission;

		public MissionWindow(SMission mission) {
			_mission = mission;
		}

		protected override int Width() => 552;

		protected override int Height() => 844;

		protected override L Title() => _mission.Name();

		protected override XObj WindowContent() => DrawMissionInfo(_mission);

		private XObj DrawMissionInfo(SMission mission) =>
			X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 0, Anchor.Middle)[
				X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle)[
					X.Img("ui.frame.metal")[
						X.Img(mission.LibItem.AssetKeyNpc)
					],
					X.ImgSliced("ui.area.bubble", null, U.Parent, U.Parent, 24, 12)[
						X.BtnSliced("ui.shade.white00", () => {MWindow.Tooltip(mission.Description());}, 
								null, null, U.Parent, U.Parent)[
							Txt.NormalMultilineEllipsis(mission.Description(), U.Parent, U.Parent)	
						]
					]
				],
				WinBlock.Spacer(8),
				Txt.Accent(L.Wnd.Mission.Tasks),
				WinBlock.Spacer(12),
				Area.Light(null, 240)[
					X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 12, Anchor.MiddleTop)[
						mission.LibItem.Goals.Select(goal => X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
							Frame.Small(goal.AssetKey),
							Txt.AccentLeft(L.OfKey(goal.TextKey)), 
							Txt.Accent((L) goal.Amount)
						]).ToArray()
					]
				],
				X.HDiv(U.Parent, null, null, 0, 0, 8, 0, 12)[
					X.VDiv(228, null, null, 0, 0, 0, 0, 12)[
						Txt.Accent(L.Wnd.Mission.Rewards),
						X.ImgSliced("ui.area.light", null, 228, 164)[
							X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
								GetFixedRewardElement(mission.LibItem.Rewards, GoldTypeId),
								GetFixedRewardElement(mission.LibItem.Rewards, ExperienceTypeId),
								GetFixedRewardElement(mission.LibItem.Rewards, TeamXpTypeId)
							]
						]
					],
					X.VDiv(240, null, null, 0, 0, 0, 0, 12)[
						Txt.Accent(L.Wnd.Mission.Chancetoget),
						X.ImgSliced("ui.area.light", null, 240, 164)[
							GetChancedRewards(mission.LibItem.Rewards)
						]
					]
				],
				WinBlock.Spacer(12),
				Btn.AlwaysGreen(L.Btn.Continue, () => {
					// The team page is pushed onto this window. Back and close later undo the
					// mission-preview header and footer set just below.
					Push(SelectTeam(mission));
					MHeader.MissionPreview(mission.LibItem.Goals);
					MFooter.MissionPreview();
				}, 200).Tag("mission_wnd_continue")
			];

		/// <summary>
		/// Only the first AttemptCost entry is read. With an empty list, cost stays null and the
		/// plain green start button is built instead of the cost-gated one.
		/// </summary>
		private static XObj SelectTeam(SMission mission) {
			Item cost = null;
			var amount = 0;
			if (mission.LibItem.AttemptCost.Count > 0) {
				cost = GameState.OfTypeId(mission.LibItem.AttemptCost[0].TypeId);
				amount = mission.LibItem.AttemptCost[0].Amount;
			}
			
			// The cost-gated button's condition is cost.NumValue >= amount. With an amount of 5,
			// holding 3 gives false and holding 5 gives true.
			return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.Middle)[
				X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
					X.VDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12)[
						GameState.ListAll<SHero>()
							.Where(h => h.Tier.NumValue.Get() > 0)
							.OrderBy(v => v.LibItem.Sorting)
							.Select(DrawTeamMember).ToArray()
					]
				],
				cost == null ? Btn.AlwaysGreen(L.Btn.Tobattle, () => { RpcLock.StartMission(mission.TypeId); }, 160).Tag("mission_wnd_start") :
				Btn.GreenWithCost(L.Btn.Tobattle, cost.NumValue.Map(v => v >= amount),
					() => { RpcLock.StartMission(mission.TypeId); },
					() => { },
					cost, amount, 160, "mission_wnd_start"
				)
			];
		}

		/// <summary>
		/// FirstOrDefault takes the first entry with the type id. When none exists, an empty Div is
		/// returned, so the column still has three children. A reward with Min 10 and Max 20 shows
		/// "10", "-" and "20" as three text elements.
		/// </summary>
		private static XObj GetFixedRewardElement(List<RangedReward> rewards, int typeId) {
			var reward = rewards.FirstOrDefault(r => r.TypeId == typeId);
			if (reward == null)
				return X.Div(null, null, null, 0, 0, 0, 0);
			return X.HDiv(U.Content, U.Content, null, 0, 0, 0, 0, 8)[
				X.Img(GameState.OfTypeId(typeId).AssetKey(AssetSize.Tiny)),
				Txt.Accent((L) reward.Min), Txt.Accent(L.Fixed("-")), Txt.Accent((L) reward.Max)
			];
		}

		/// <summary>
		/// Cells are 64×64 in three columns. Type ids are not deduplicated, so a type listed twice
		/// in Rewards shows two frames.
		/// </summary>
		private static XObj GetChancedRewards(List<RangedReward> rewards) =>
			X.GridDiv(240, 164, 3, 64, 64, 12, 12, 12, 12, 12, 12)[
				rewards.Select(r => r.TypeId).Where(id => id != GoldTypeId && id != ExperienceTypeId && id != TeamXpTypeId)
					.Select(typeId => Frame.SmallWithTooltip(GameState.OfTypeId(typeId))).ToArray()
			];
		
		/// <summary>
		/// Skills are indexed 0 to 3, so the hero needs at least four. The left column holds 0 and
		/// 2, the right column holds 1 and 3. Both the check marker and the button label follow
		/// IsInTeam. The button tag carries the hero TypeId.
		/// </summary>
		private static XObj DrawTeamMember(SHero hero) {
			return X.Div(U.Parent, 196, null, 0, 0, 20, 0)[
				X.ImgFixed("ui.frame.piratename", null, null, null, 0, 0, 0, 0, Anchor.MiddleTop, Anchor.Middle)[
					Txt.Accent(hero.Name())
				],
				X.ImgSliced("ui.area.light", null, U.Parent, U.Parent, 0, 0, 24, 12)[
					X.HDiv(U.Parent, U.Parent, null, 12, 12, 0, 0, 12)[
						X.Img("ui.frame.metal")[
							X.ImgFixed("ui.marker.check", hero.IsInTeam, null, null, 0, 0, 0, 0, Anchor.LeftBottom, Anchor.Middle, -10, -10),
							X.Img(hero.AssetKey(AssetSize.Normal))	
						],
						X.VDiv(null, null, null, 0, 0, 0, 0, 12)[
							SkillFrame.Small(hero.Skills[0]),
							SkillFrame.Small(hero.Skills[2])
						],
						X.VDiv(null, null, null, 0, 0, 0, 0, 12)[
							SkillFrame.Small(hero.Skills[1]),
							SkillFrame.Small(hero.Skills[3])
						],
						Btn.AlwaysBlue(hero.IsInTeam.Map(v => v ? L.Btn.Hero.From.Team : L.Btn.Hero.To.Team),
							hero.ToggleInTeam, 152
						).Tag("add_to_team_" + hero.TypeId)
					]
				]
			];
		}

		/// <summary>
		/// OnBack and OnClose run the same reset. The footer kind depends on MMain.InVillage at the
		/// moment of leaving.
		/// </summary>
		protected override void OnBack() {
			MHeader.Default();
			MFooter.Navigation(MMain.InVillage ? NavigationKind.InVillage : NavigationKind.InMap);
		}

		protected override void OnClose() {
			MHeader.Default();
			MFooter.Navigation(MMain.InVillage ? NavigationKind.InVillage : NavigationKind.InMap);
		}
	}
}
