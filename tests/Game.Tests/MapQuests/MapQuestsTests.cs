/*
 * Plays the map, mission preview, team select, quests, collections, journal and ratings screens
 * end to end, each test on a fresh Phone in the village. The chosen item fields are written into
 * the saved player state first. Every step sends a tap by element name with a number and waits for
 * a text on the screen before going on. The stored state of player "1" is then read back through
 * Item to check what the server kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests.MapQuests
{
	public class MapQuestsTests
	{
		[Fact]
		public void StageMapOpensTurtleBayWithItsMissionsMarkedAndOtherStagesSaySoon()
		{
			// Marking mission 7 completed as well gives its region the check marker.
			using var phone = Village((7, "completed", 1));
			phone.Tap("ui.nav.map", then: "\"Turtle Bay\"");

			var region = phone.Tap("mission.map.icon.port.normal", then: "\"Smugglers' Cave\"");
			Assert.Contains("mission.marker.check", region);

			phone.Tap("ui.nav.map", then: "\"Jungle\"");
			phone.Tap("mission.map.icon.sea.normal", then: "New lands are coming soon!");
		}

		[Fact]
		public void MissionPreviewLeadsToTeamSelectWhichPaysFoodAndStartsTheBattleWithTheTeamsSkillsAndAllHeroesBonuses()
		{
			// Hero 100 is given tier 2 and 206 level 3 but only 103 appears in the team; the armor
			// reading later includes these other heroes as well.
			using var phone = Village((103, "level", 1), (103, "tier", 1), (200, "level", 1), (100, "tier", 2), (206, "level", 3));
			phone.Tap("ui.nav.map", then: "\"Turtle Bay\"");
			phone.Tap("mission.map.icon.port.normal", then: "mission.marker.quest.normal [button]");
			var preview = phone.Tap("mission.marker.quest.normal", then: "Find the chests hidden in the cave.");
			Assert.Contains("[Txt] \"Collect the chests\"", preview);
			Assert.Contains("res.collection.shop_rope.small", preview);

			phone.Tap("splash.btn.green", then: "[Txt] \"To team\"");
			var team = phone.Tap("ui.btn.blue", then: "[Txt] \"Remove\"");
			Assert.Contains("mission.banner.blue", team);
			Assert.Contains("res.hero._103.small", team);
			phone.Tap("Close", then: "ui.nav.fort [button]");

			phone.Tap("mission.marker.quest.normal", then: "Find the chests hidden in the cave.");
			phone.Tap("splash.btn.green", then: "[Txt] \"To battle\"");
			var battle = phone.Tap("splash.btn.green", then: "coregame.zoom [button]");
			// Starting the battle has taken food, leaving 27 of typeId 33.
			Assert.Equal(27, Item(phone, 33)["amount"].AsInt);
			// The team's heal skill is the only skill icon in the battle apart from the cap icon.
			Assert.Equal(new[] { "res.skill.heal.normal" }, battle.Where(l => l.StartsWith("res.skill.") && l != "res.skill.cap.normal"));
			Assert.Equal("3", Battle.Play.Counts(battle));
			Assert.Equal("[Txt] \"4\"", battle.SkipWhile(l => l != "coregame.attribute.armor").ElementAt(3));
		}

		[Fact]
		public void MissionWithNoAttemptCostGoesFromTeamSelectToBattle()
		{
			// A copied data folder where item 7's attemptCost is an empty array, so team select
			// offers "To battle" at once; mission 5 is marked completed here because Village takes
			// no data folder.
			var data = TestEnv.CopyData(lib => lib["item"].AsArray.First(i => i["typeId"].AsInt == 7)["attemptCost"] = new JSONArray());
			using var phone = Phone.InVillage(player => player["items"].AsArray.First(i => i["typeId"].AsInt == 5)["completed"] = 1, data: data);
			phone.Tap("ui.nav.map", then: "\"Turtle Bay\"");
			phone.Tap("mission.map.icon.port.normal", then: "mission.marker.quest.normal [button]");
			phone.Tap("mission.marker.quest.normal", then: "Find the chests hidden in the cave.");

			phone.Tap("splash.btn.green", then: "[Txt] \"To battle\"");
			phone.Tap("splash.btn.green", then: "coregame.zoom [button]");
		}

		[Fact]
		public void ReadyQuestCompletesWithItsRewardAndLevelUpAndStartRoutesToTheQuestsPlace()
		{
			// Quest 304 with state 3 and progress 3 shows as ready to complete, and 150 of typeId
			// 1 comes before the team level-up.
			using var phone = Village((304, "state", 3), (304, "progress", 3), (1, "amount", 150));
			phone.Tap("ui.nav.quests", then: "\"Treasure hunter\"");
			phone.Tap("[Btn]", 3, "Complete three missions.");

			phone.Tap("splash.btn.green", then: "Quest complete!");
			phone.Tap("splash.btn.green", then: "Team level up!");
			// Completing sets the quest's state to 4 and leaves 3 of typeId 6.
			Assert.Equal(4, Item(phone, 304)["state"].AsInt);
			Assert.Equal(3, Item(phone, 6)["amount"].AsInt);

			phone.Tap("splash.btn.green");
			// The quest's start button routes to the settings screen, where its login entry is.
			phone.Tap("[Btn]", 1, "Log in with Facebook.");
			phone.Tap("splash.btn.green", then: "[Txt] \"Settings\"");
		}

		[Fact]
		public void CollectionShowsItsLevelsUpgradesToTheMaxAndPopsUpAMissingRequirement()
		{
			// Collection 400 at level 2 with 2000 of typeId 3 and 3 of typeId 25; collection 401
			// is only viewed to show a missing requirement and where to get it.
			using var phone = Village((400, "level", 2), (401, "level", 1), (6, "amount", 5), (3, "amount", 2000), (25, "amount", 3));
			phone.Tap("village.col._401._1.large", then: "[Txt] \"Tavern\"");
			phone.Tap("tab-inactive", then: "[Txt] \"Upgrade requires\"");
			phone.Tap("ui.btn.dark", then: "[Txt] \"Where to get:\"");

			var info = phone.Tap("village.col._400._2.large", then: "Upgrade the ship to make the whole team stronger.");
			Assert.Contains("[Txt] \"25\"", info);
			phone.Tap("ui.shade.white00", 2, "ui.area.popup");
			var upgrade = phone.Tap("tab-inactive", then: "[Txt] \"+2.0%\"");
			Assert.Contains("[Txt] \"+20\"", upgrade);

			phone.Tap("splash.btn.green", then: "Ship: level up!");
			phone.Tap("splash.btn.green", then: "The highest level is reached");
			// The upgrade to level 3 takes 1500 of typeId 3 (2000 to 500), and level 3 is the
			// highest.
			Assert.Equal(3, Item(phone, 400)["level"].AsInt);
			Assert.Equal(500, Item(phone, 3)["amount"].AsInt);
		}

		[Fact]
		public void JournalShowsTheUnlockedEntriesAndRatingsRankTheWinsOfThisWeekLastWeekAndAllTime()
		{
			// Wins as unix seconds: the player has now and two weeks ago, the rival one week ago
			// twice and two weeks ago. So this week is 1 to 0, last week rival 2 to 0, and all
			// time rival 3 to player 2.
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), week = 7 * 86400;
			using var phone = Phone.InVillage(player => {
				player["items"].AsArray.First(i => i["typeId"].AsInt == 5)["completed"] = 1;
				player["wins"] = JSON.Parse($"[{now}, {now - 2 * week}]");
			}, saved => saved["players"].Add(JSON.Parse(
				$"{{\"userId\": \"2\", \"name\": \"Rival\", \"wins\": [{now - week}, {now - week}, {now - 2 * week}]}}")));
			var journal = phone.Tap("ui.nav.shiplog", then: "[Txt] \"The hidden cave\"");
			Assert.Contains("[Txt] \"I smell gold.\"", journal);
			Assert.Contains("[Txt] \"The voyage begins\"", journal);
			Assert.DoesNotContain("[Txt] \"The old fort\"", journal);

			phone.Tap("tab-inactive", then: "[Txt] \"Pirate 1\"");
			Until(phone, s => Rows(s) == "1 Pirate 1 1, 2 Rival 0");
			phone.Tap("ui.btn.blue");
			phone.Tap("[Btn]", 2);
			Until(phone, s => Rows(s) == "1 Rival 2, 2 Pirate 1 0");
			Assert.Contains("1", phone.Log);
			phone.Tap("[Btn]", 1);
			Until(phone, s => Rows(s) == "1 Rival 3, 2 Pirate 1 2");
		}

		// The ratings' rows by place: "place name amount" (a row draws its amount, name, place).
		static string Rows(List<string> s) => string.Join(", ", s.Select((l, i) => l is "[Txt] \"Pirate 1\"" or "[Txt] \"Rival\""
			? string.Join(" ", new[] { s[i + 1], l, s[i - 1] }.Select(t => t[7..^1])) : null).Where(r => r != null).Order());

		// A player in the village (mission 5 completed) whose items get the given values first.
		static Phone Village(params (int typeId, string field, int value)[] set) =>
			Phone.InVillage(player => {
				// Mission 5's completed flag comes first, so a later pair for the same item and
				// field overrides it.
				foreach (JSONNode item in player["items"]) {
					foreach (var s in set.Prepend((typeId: 5, field: "completed", value: 1)).Where(s => s.typeId == item["typeId"].AsInt)) {
						item[s.field] = s.value;
					}
				}
			});

		/// <summary>
		/// Reads the item from the server's stored state for player "1"; First throws if that
		/// typeId is absent.
		/// </summary>
		static JSONNode Item(Phone phone, int typeId) => phone.Server.StateOf("1")["items"].AsArray.First(i => i["typeId"].AsInt == typeId);

		static void Until(Phone phone, Func<List<string>, bool> ok)
		{
			// Polls every 100 ms for up to 30 s, then fails with the last screen; Screen itself
			// may throw TimeoutException first.
			for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until; Thread.Sleep(100)) {
				if (ok(phone.Screen())) {
					return;
				}
			}
			Assert.Fail("the screen stayed:\n" + string.Join("\n", phone.Screen()));
		}
	}
}
