/*
 * End-to-end battle tests that drive a Phone through Play's helpers. Each test starts a player
 * with new Phone, FirstBattle or Fort, plays turns with Keys and Skill, and taps dialogs away with
 * Dialog. It then asserts on three things: the screen lines that WaitFor returns, the server's
 * saved player state read through Item, and the log. Screen lines look like asset names, "[Txt]
 * \"...\"" texts or names ending in " [button]". Every test ends with NoErrors, so any logged
 * "Error:" line fails it.
 */
using System.Linq;
using Xunit;
using static Game.Tests.Battle.Play;

namespace Game.Tests.Battle
{
	public class BattleTests
	{
		/// <summary>
		/// The first battle starts under fog, with no open tile and no hero frame. Once the opening
		/// dialogs are gone, the field shows open tiles.
		/// </summary>
		[Fact]
		public void FieldOpensAroundTheHeroAndShowsCharactersWithBadgesAndItemsAsTheFogClears()
		{
			using var phone = new Phone();
			var fogged = phone.WaitFor("Welcome to Turtle Bay");
			Assert.Contains("coregame.tile.fog", fogged);
			Assert.DoesNotContain(fogged, l => l.StartsWith("coregame.tile.open") || l.StartsWith("ui.frame.wood_hero"));
			Dialog(phone, "Welcome to Turtle Bay", "Swipe to move");

			var field = Dialog(phone, "Swipe to move", "coregame.tile.hero");
			Assert.Contains(field, l => l.StartsWith("coregame.tile.open"));
			// SkipWhile and Take(8) pin the order from the hero frame onward: the three attribute
			// icons, then their values in the same order, so attack 31, health 50 and armor 0.
			Assert.Equal(new[] { "ui.frame.wood_hero", "coregame.tile.hero", "coregame.attribute.attack", "coregame.attribute.health",
				"coregame.attribute.armor", "[Txt] \"31\"", "[Txt] \"50\"", "[Txt] \"0\"" }, field.SkipWhile(l => l != "ui.frame.wood_hero").Take(8));

			Keys(phone, "U");
			Dialog(phone, "Walk into an enemy to attack it.");
			Keys(phone, "U");
			var enemy = phone.WaitFor("coregame.enemy.green");
			Assert.Contains("[Txt] \"20\"", enemy);
			Keys(phone, "U");
			Dialog(phone, "Tap a skill to use it in battle.");
			// Going up then left brings a potion onto the screen, and the screen must then hold
			// exactly two health attribute lines.
			Keys(phone, "U L");
			var potion = phone.WaitFor("coregame.tile.potion");
			Assert.Equal(2, potion.Count(l => l == "coregame.attribute.health"));
			NoErrors(phone);
		}

		[Fact]
		public void HeroMovesWithTheArrowKeysBumpsAtTheEdgeAndEnemiesWalkUpToAttack()
		{
			using var phone = Fort();
			Dialog(phone, "I will wait in the boat.", "A tower still guards");
			// start counts the open tiles once the guide dialogs are gone, so the later count can
			// show that walking opened more.
			var start = Dialog(phone, "A tower still guards", "coregame.tile.hero").Count(l => l.StartsWith("coregame.tile.open"));
			phone.Tap("coregame.zoom");

			Keys(phone, "U U R");
			Dialog(phone, "Mind the cannons.");
			Keys(phone, "U");
			var opened = phone.WaitFor("coregame.enemy.chick");
			Assert.True(opened.Count(l => l.StartsWith("coregame.tile.open")) > start);

			// Four presses down, then the test waits for a "46" text while the slash animation and
			// the chick are both on screen.
			Keys(phone, "B B B B");
			var attacked = phone.WaitFor("[Txt] \"46\"");
			Assert.Contains("ani.slash", attacked);
			Assert.Contains("coregame.enemy.chick", attacked);
			NoErrors(phone);
		}

		[Fact]
		public void CombatShowsBlowsShotsDeathsAndRewardsFlyingToTheHeader()
		{
			using var phone = FirstBattle();
			Keys(phone, "U");
			Dialog(phone, "Walk into an enemy to attack it.");
			Keys(phone, "U");
			phone.WaitFor("coregame.enemy.green");

			Keys(phone, "U");
			// The blow kills the green enemy: it leaves the screen, a small gold reward appears
			// and the first goal reads 1/3.
			var blow = phone.WaitFor("res.gold.small");
			Assert.Contains("ani.slash", blow);
			Assert.DoesNotContain("coregame.enemy.green", blow);
			Assert.Equal("1/3", Goals(phone.WaitFor("Tap a skill to use it in battle.")));
			Dialog(phone, "Tap a skill to use it in battle.");

			// This fixed path leads to the ranged enemy's shot, and the final R ends the battle
			// with all three goals done.
			Keys(phone, "U L U U L R U U");
			var shot = phone.WaitFor("ani.hitbullet");
			Assert.Contains("ani.bulletfly", shot);
			Assert.Contains("coregame.enemy.blue_range", shot);
			Keys(phone, "R");
			Assert.Equal("3/3", Goals(phone.WaitFor("The battle for the beach is over.")));
			NoErrors(phone);
		}

		[Fact]
		public void SkillTapsUseChargesAndAnEmptySkillSellsChargesForGemsUntilTheyRunOut()
		{
			using var phone = FirstBattle();
			// Counts joins the footer texts with spaces. Here the two skills read 2 and 3. Later,
			// " 3" means the first skill's text became empty after its use.
			Assert.Equal("2 3", Counts(phone.Screen()));
			Skill(phone, 1);
			Keys(phone, "U");
			Dialog(phone, "Walk into an enemy to attack it.");
			Skill(phone, 1);
			var answer = phone.WaitFor("ui.marker.continue");
			Assert.Contains(answer, l => new[] { "Detection failed", "mines around", "Mines detected" }.Any(l.Contains));
			Assert.Equal(" 3", Counts(answer));
			phone.Tap("ui.area.bubble");

			// Tapping the emptied skill opens the shop. The second green button buys once, setting
			// the count to 10, and a second buy is refused for lack of rubies.
			Skill(phone, 1);
			phone.WaitFor("Buy in battle");
			phone.Tap("splash.btn.green", 1);
			Assert.Equal("10 3", Counts(phone.WaitFor("[Txt] \"10\"")));
			phone.Tap("splash.btn.green", 1, "You do not have enough rubies");
			phone.Tap("splash.btn.close");
			phone.Tap("Close");

			Keys(phone, "U U");
			Dialog(phone, "Tap a skill to use it in battle.");
			Keys(phone, "U L U U L R U U R");
			Dialog(phone, "The battle for the beach is over.", "Victory!");
			// After the win, the saved amounts of items 2 and 22 are both 10.
			Assert.Equal(10, Item(phone, 2)["amount"].AsInt);
			Assert.Equal(10, Item(phone, 22)["amount"].AsInt);
			NoErrors(phone);
		}

		[Fact]
		public void GoalsCountUpAndAfterTheMainGoalTheFinishButtonEndsTheMissionInVictoryWhichKeepsItsCheckMark()
		{
			// again marks mission 8 as already completed and caps its xp reward at 99 (see Fort),
			// so this win cannot raise the level.
			using var phone = Fort(again: true);
			Dialog(phone, "I will wait in the boat.", "A tower still guards");
			Assert.Equal("0/1 0/1", Goals(Dialog(phone, "A tower still guards", "coregame.tile.hero")));
			Keys(phone, "U U R");
			Dialog(phone, "Mind the cannons.");
			Keys(phone, "U U U");
			Dialog(phone, "Fire!");
			Keys(phone, "U U L");
			// The map button is absent just before the last step; it only appears once the tower
			// is down.
			Assert.DoesNotContain("ui.nav.map [button]", phone.Screen());
			Keys(phone, "L");

			var done = phone.WaitFor("The tower is down!");
			Assert.Contains("ui.tutor.arrow", done);
			Assert.Equal("0/1 1/1", Goals(done));
			phone.Tap("ui.area.bubble");
			phone.Tap("ui.nav.map", then: "The battle for the fort is over.");
			var victory = Dialog(phone, "The battle for the fort is over.", "Victory!");
			var gold = Item(phone, 3)["amount"].AsInt;
			// The victory screen shows an amount 500 below the saved gold, and the map header then
			// shows the saved value itself. StartsWith is used because the victory screen may list
			// more counters than these two.
			Assert.Contains("[Txt] \"" + (gold - 500) + "\"", victory);
			Assert.StartsWith("0/1 1/1", Goals(victory));

			phone.Tap("splash.btn.green", then: "\"Turtle Bay\"");
			phone.WaitFor("[Txt] \"" + gold + "\"");
			Assert.Equal(1, Item(phone, 8)["completed"].AsInt);
			// Mission 8 stays completed, and Old Fort's window shows two check marks.
			Assert.Equal(2, phone.Tap("mission.map.icon.port.normal", then: "\"Old Fort\"").Count(l => l == "mission.marker.check"));
			NoErrors(phone);
		}

		[Fact]
		public void DefeatSendsTheMovesAndItsWindowLeadsBackToTheMap()
		{
			using var phone = Fort();
			Dialog(phone, "I will wait in the boat.", "A tower still guards");
			Dialog(phone, "A tower still guards", "coregame.tile.hero");
			Keys(phone, "U U U");
			Dialog(phone, "Mind the cannons.");
			Keys(phone, "U");
			Dialog(phone, "Fire!");
			Keys(phone, "U B U B U B");

			var defeat = Dialog(phone, "The battle for the fort is over.", "[Txt] \"Defeat\"");
			// OrderBy makes the comparison independent of the order in which the defeat window
			// draws its three buttons.
			Assert.Equal(new[] { "[Txt] \"Shop\"", "[Txt] \"Team\"", "[Txt] \"To map\"" }, defeat.Where(l => l is "[Txt] \"To map\"" or "[Txt] \"Shop\"" or "[Txt] \"Team\"").OrderBy(l => l));
			Assert.Contains("AppMetrica: event CompleteMission missionId=8, win=False", phone.Log);
			// A defeat leaves mission 8 not completed; the log line shows the moves being sent
			// with win=False.
			Assert.Equal(0, Item(phone, 8)["completed"].AsInt);

			phone.Tap("splash.btn.green", 1, "\"Turtle Bay\"");
			NoErrors(phone);
		}

		[Fact]
		public void TutorialSpawnsAndHidesAGuideAndItsRetreatTileEndsTheMissionInTheVillage()
		{
			using var phone = Fort();
			var guide = phone.WaitFor("I will wait in the boat.");
			// While the guide speaks, two guy enemies and a "30" text are shown; once the dialog
			// closes, the "30" is gone.
			Assert.Equal(2, guide.Count(l => l == "coregame.enemy.guy"));
			Assert.Contains("[Txt] \"30\"", guide);
			var hidden = Dialog(phone, "I will wait in the boat.", "A tower still guards");
			Assert.DoesNotContain("[Txt] \"30\"", hidden);
			Dialog(phone, "A tower still guards", "coregame.tile.hero");

			// Up then down steps onto the retreat tile. The mission ends in the village without
			// being completed, and item 33's saved amount is 26.
			Keys(phone, "U B");
			Dialog(phone, "Back to the boat!", "ui.nav.team [button]");
			Assert.Equal(0, Item(phone, 8)["completed"].AsInt);
			Assert.Equal(26, Item(phone, 33)["amount"].AsInt);
			NoErrors(phone);
		}
	}
}
