/*
 * Plays the village screens through the Phone: navigation, the character tab, hiring and upgrading
 * heroes, the inventory and the gold shop. Each test starts from a player in the village whose
 * items were preset by Village, taps buttons and waits for text, then checks player "1"'s server
 * state through Item.
 */
using System.Linq;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests.Team
{
	public class TeamTests
	{
		[Fact]
		public void VillageShowsBuildingsAndResourcesAndItsHeaderAndFooterOpenTheirPlaces()
		{
			using var phone = Village((2, "amount", 42), (3, "amount", 777));
			var village = phone.WaitFor("[Txt] \"Tavern\"");
			Assert.Contains("[Txt] \"Ship\"", village);
			Assert.Contains("[Txt] \"42\"", village);
			Assert.Contains("[Txt] \"777\"", village);

			phone.Tap("ui.btn.plus", 1, "[Txt] \"Rubies\"");
			phone.Tap("ui.btn.plus", 2, "[Txt] \"x3000\"");
			phone.Tap("ui.btn.plus", 3, "[Txt] \"More food in\"");
			phone.Tap("ui.nav.team", then: "[Txt] \"Red Anna\"");
			phone.Tap("ui.nav.quests", then: "[Txt] \"Treasure hunter\"");
			phone.Tap("ui.nav.shiplog", then: "[Txt] \"Ratings\"");
			phone.Tap("ui.settings.gear.small", then: "[Txt] \"Privacy policy\"");
			phone.Tap("ui.nav.clan", then: "Clans are coming soon!");
			phone.Tap("ui.nav.map", then: "ui.nav.fort [button]");
			phone.Tap("ui.nav.fort", then: "ui.nav.map [button]");
			Assert.Contains("[Txt] \"Tavern\"", phone.Screen());
		}

		[Fact]
		public void CharacterTabShowsNameLevelXpAndTheLevelsBonusStats()
		{
			using var phone = Village((1, "amount", 120));
			var info = phone.Tap("[Btn]", 1, "[Txt] \"Team stats\"");

			Assert.Contains("[Txt] \"Pirate 1\"", info);
			Assert.Contains("[ProgressBar]", info);
			Assert.Contains("[Txt] \"20\"", info);
			Assert.Contains("[Txt] \"150\"", info);
			Assert.Contains("[Txt] \"58\"", info);
			Assert.Contains("[Txt] \"37\"", info);
		}

		[Fact]
		public void HeroGoesIntoTheTeamIsHiredForItsCostAndAShortCostShowsWhatIsMissing()
		{
			using var phone = Village((2, "amount", 10), (3, "amount", 2000));
			phone.Tap("ui.nav.team", then: "[Txt] \"To team\"");
			// Adding a hero to the team marks it checked and turns its button into Remove.
			Assert.Contains("ui.marker.check", phone.Tap("ui.btn.blue", then: "[Txt] \"Remove\""));

			// Hiring hero 101 costs 500 of typeId 3: 2000 before, 1500 after.
			phone.Tap("splash.btn.green", 2, "New pirate!");
			Assert.Equal(1, Item(phone, 101)["level"].AsInt);
			Assert.Equal(1500, Item(phone, 3)["amount"].AsInt);

			// The dark button opens the Required list, which must show the gem icon twice.
			var missing = phone.Tap("ui.btn.dark", 1, "[Txt] \"Required\"");
			Assert.Equal(2, missing.Count(l => l == "res.gem.small"));
		}

		[Fact]
		public void HeroPageUpgradesSkillLevelAndMasteryAndAShortRequirementLeadsToTheMission()
		{
			// Hero 100 starts at level 3 with 120 xp, with typeIds 16, 3, 6 and 1 set high enough
			// for one skill, level and mastery upgrade each.
			using var phone = Village((100, "level", 3), (100, "xp", 120), (16, "amount", 500), (3, "amount", 2000), (6, "amount", 3), (1, "amount", 250));
			HeroPage(phone).Tap("[Btn]", 1, "[Txt] \"Small find\"");

			HeroPage(phone).Tap("splash.btn.green", 1, "Skill up!");
			HeroPage(phone).Tap("splash.btn.green", 3, "Level up!");
			HeroPage(phone).Tap("splash.btn.green", 2, "Mastery up!");
			Assert.Equal(2, Item(phone, 202)["level"].AsInt);
			Assert.Equal(4, Item(phone, 100)["level"].AsInt);
			Assert.Equal(2, Item(phone, 100)["tier"].AsInt);

			var missing = HeroPage(phone).Tap("ui.btn.dark", 1, "[Txt] \"Where to get:\"");
			// The number of green buttons on the Where to get list is used as the index, and the
			// mission text confirms it leads to the beach mission.
			phone.Tap("splash.btn.green", missing.Count(l => l == "splash.btn.green [button]"), "Go ashore and clear the beach.");
		}

		[Fact]
		public void InventoryShowsThePlayersItemsWithTheirCounts()
		{
			using var phone = Village((24, "amount", 4));
			phone.Tap("ui.nav.team", then: "[Txt] \"Red Anna\"");
			var inventory = phone.Tap("tab-inactive", 2, "[Txt] \"For skills\"");

			Assert.Contains("res.collection.shop_rope.small", inventory);
			Assert.Contains("[Txt] \"4\"", inventory);
			Assert.Contains("res.item.rum.small", inventory);
			Assert.DoesNotContain("res.collection.light_lamp.small", inventory);
		}

		[Fact]
		public void GoldShopSellsALotForGemsAndSaysWhenGemsAreShort()
		{
			using var phone = Village((2, "amount", 15));
			phone.Tap("ui.btn.plus", 2, "[Txt] \"x3000\"");

			// The purchase turns 15 gems into 5 and leaves typeId 3 at 1000, which the header must
			// then show.
			phone.Tap("splash.btn.green", 4, "Purchase complete");
			Assert.Equal(1000, Item(phone, 3)["amount"].AsInt);
			Assert.Equal(5, Item(phone, 2)["amount"].AsInt);
			phone.WaitFor("[Txt] \"1000\"");

			// With 5 gems left the same 10-gem purchase is refused.
			phone.Tap("splash.btn.green", 4, "You do not have enough rubies");
		}

		// A player in the village whose items get the given values first.
		static Phone Village(params (int typeId, string field, int value)[] set) =>
			Phone.InVillage(player => {
				// Every entry whose typeId matches is applied, so one item can get several fields,
				// as hero 100 gets level and xp.
				foreach (JSONNode item in player["items"]) {
					foreach (var s in set.Where(s => s.typeId == item["typeId"].AsInt)) {
						item[s.field] = s.value;
					}
				}
			});

		// Bones' page opened afresh from the team tab (its buttons in their first order: skill, mastery, level).
		static Phone HeroPage(Phone phone)
		{
			// Each call starts from the team tab so the indices below always refer to the same
			// page layout.
			phone.Tap("ui.nav.team", then: "[Txt] \"Red Anna\"");
			phone.Tap("splash.btn.green", 4, "[Txt] \"Team experience\"");
			return phone;
		}

		/// <summary>
		/// First throws when player "1" holds no item of that typeId, failing the test.
		/// </summary>
		static JSONNode Item(Phone phone, int typeId) => phone.Server.StateOf("1")["items"].AsArray.First(i => i["typeId"].AsInt == typeId);
	}
}
