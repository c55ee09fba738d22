/*
 * Exercises the settings, name change, language, social login and sharing, food shop, server
 * errors, tutorial and analytics flows through a Phone in the village. Text is entered with "type"
 * commands, and analytics are read from host log lines. Results are checked both on screen and in
 * player "1"'s stored state through Amount.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Game.Tests.Settings
{
	public class SettingsTests
	{
		[Fact]
		public void ConfigShowsNameIdLanguageFacebookSupportAndLegalTexts()
		{
			using var phone = Phone.InVillage();

			phone.Tap("ui.settings.gear.small");

			var screen = phone.WaitFor("\"Settings\"");
			foreach (var text in new[] {"\"Pirate 1\"", "\"ID\"", "\"Language\"", "\"Facebook\"", "ui.settings.facebook", "\"Support\"",
				"\"User agreement\"", "\"Privacy policy\"", "\"Information\""}) {
				Assert.Contains(screen, l => l.Contains(text));
			}
		}

		[Fact]
		public void ChangedNameIsCheckedPaidAndSentAndClosingRestoresTheOldOne()
		{
			using var phone = Phone.InVillage();
			phone.Tap("ui.settings.gear.small", then: "\"Change\"");
			phone.Tap("splash.btn.green", 2, "\"Enter your name\"");

			// "x!" is rejected before any payment.
			phone.Send("type x!");
			phone.WaitFor("This name cannot be used.");
			phone.Tap("splash.btn.close", 2);
			phone.Tap("ui.area.light");
			phone.Send("type Bob");
			phone.WaitFor("\"Bob\"");
			// The accepted name is stored by the server and the change takes typeId 2 down to 0.
			phone.Tap("splash.btn.green", 5, "Your name has been changed.");
			Assert.Equal("Bob", phone.Server.StateOf("1")["name"].Value);
			Assert.Equal(0, Amount(phone, 2));

			phone.Tap("splash.btn.close", 2);
			phone.Tap("splash.btn.green", 2, "\"Enter your name\"");
			phone.Send("type Zed");
			phone.WaitFor("\"Zed\"");
			// A second change then lacks rubies, and closing the windows brings back "Bob" in
			// place of the typed "Zed".
			phone.Tap("ui.btn.dark", 1, "You do not have enough rubies");
			phone.Tap("splash.btn.close", 2);
			phone.Tap("splash.btn.close");
			Gone(phone, "\"Zed\"");
			Assert.Contains("[Txt] \"Bob\"", phone.Screen());
		}

		[Fact]
		public void ChosenLanguageRebuildsTheScreensAndIsKept()
		{
			Phone again;
			using (var phone = Phone.InVillage()) {
				phone.Tap("ui.settings.gear.small", then: "\"Settings\"");
				phone.Tap("splash.btn.green", 3, "ui.settings.lang.ru [button]");

				phone.Tap("ui.settings.lang.ru", 1, "\"Настройки\"");

				Assert.Contains("[Txt] \"Таверна\"", phone.Screen());
				// A new host on the same server and DataPath, created after the first quits, shows
				// whether the chosen language survives a restart.
				again = new Phone(phone.Server, phone.DataPath);
			}
			using (again) {
				again.WaitFor("\"Таверна\"");
			}
		}

		[Fact]
		public void FacebookLoginIsCancelledAndShareReportsItsEvents()
		{
			using var phone = Village((24, "amount", 3), (5, "completed", 1));
			phone.Tap("ui.settings.gear.small", then: "\"Settings\"");

			// The login attempt ends cancelled.
			phone.Tap("splash.btn.green", 4, "\"Login cancelled\"");
			phone.Tap("splash.btn.close");
			phone.Tap("Close");
			phone.Tap("village.col._400._0.large", 1, "\"Improve\"");
			phone.Tap("splash.btn.green", 1, "\"Upgrade requires\"");
			phone.Tap("splash.btn.green", 1, "\"Share\"");
			phone.Tap("ui.btn.blue");

			// The cancelled share is reported with its window name, after the show event.
			phone.WaitForLog("AppMetrica: event ShareFbCancelled fromWindow=AhoyColLevelUp");
			Assert.Contains("AppMetrica: event ShareFbShow fromWindow=AhoyColLevelUp", phone.Log);
		}

		[Fact]
		public void FoodWindowShowsStockAndNextFoodAndSellsLotsForGems()
		{
			using var phone = Village((2, "amount", 30), (33, "amount", 5));

			// With 30 gems and 5 of 30 food, the next food arrives in under ten minutes per the
			// timer pattern; buying fills food to 30 and takes 25 gems (30 to 5), and a further
			// buy lacks rubies.
			var screen = phone.Tap("ui.btn.plus", 3, "Food: 5/30");
			Assert.Contains(screen, l => Regex.IsMatch(l, "\"00:0\\d:\\d\\d\""));
			phone.Tap("splash.btn.green", 1, "Food: 30/30");
			phone.WaitFor("The stores are full");
			phone.Tap("splash.btn.green", 2, "You do not have enough rubies");

			Assert.Equal(5, Amount(phone, 2));
			Assert.Equal(30, Amount(phone, 33));
		}

		[Fact]
		public void ServerErrorShowsErrorWindowAndTooOldClientTheUpdateWindow()
		{
			using var phone = Village((2, "amount", 100), (33, "amount", 30));
			phone.Tap("ui.btn.plus", 3, "The stores are full");

			// With food already full the server refuses the buy, and the error window closes.
			phone.Tap("splash.btn.green", 2, "the food is full");
			phone.Tap("splash.btn.green");
			Gone(phone, "the food is full");
			// Raising MinVersion makes the next request show the update window with no wait text
			// left, and gems stay at 100.
			phone.Server.MinVersion = "2.0";
			phone.Tap("ui.btn.plus", 3, "The stores are full");
			var screen = phone.Tap("splash.btn.green", 2, "\"Update required\"");

			Assert.DoesNotContain(screen, l => l.Contains("Please wait"));
			Assert.Equal(100, Amount(phone, 2));
		}

		[Fact]
		public void AfterMissionScenarioLeadsThroughTheTaggedButtonsOverTheOverlay()
		{
			// Missions 5 and 7 completed start the after-mission scenario, which walks through the
			// highlighted buttons to the share window.
			using var phone = Village((6, "amount", 1), (5, "completed", 1), (7, "completed", 1), (24, "amount", 3));

			phone.WaitFor("Well done! Now improve your team.");
			phone.Tap("ui.area.bubble");
			Highlighted(phone, "ui.nav.fort [button]");
			phone.Tap("ui.nav.fort");
			Highlighted(phone, "village.col._400._0.large [button]");
			phone.Tap("village.col._400._0.large", 1, "\"Improve\"");
			Highlighted(phone, "splash.btn.green [button]");
			phone.Tap("splash.btn.green", 1, "\"Upgrade requires\"");
			Highlighted(phone, "splash.btn.green [button]");
			phone.Tap("splash.btn.green", 1, "\"Share\"");

			phone.WaitForLog("AppMetrica: event TutorialAction scenarioId=5, sKey=-, type=complete");
			Assert.DoesNotContain("ui.tutor.arrow", phone.Screen());
			// Finishing the scenario leaves 1 of typeId 29.
			Assert.Equal(1, Amount(phone, 29));
		}

		[Fact]
		public void WindowsCompletionsAndProfileChangesReachAppMetrica()
		{
			using var phone = Village((24, "amount", 3), (5, "completed", 1));

			phone.Tap("village.col._400._0.large", 1, "\"Improve\"");
			phone.Tap("splash.btn.green", 1, "\"Upgrade requires\"");
			phone.Tap("splash.btn.green");

			phone.WaitForLog("AppMetrica: event Window collectionId=400, name=ColLevelUp");
			Assert.Contains("AppMetrica: event Window collectionId=400, name=Collection", phone.Log);
			Assert.Contains("AppMetrica: event CompleteCollection collectionId=400, level=1", phone.Log);
			// Profile lines are checked too, with gold at 300.
			Assert.Contains("AppMetrica: profile  gold=300", phone.Log);
		}

		// A player in the village whose items get these fields first: (typeId, field, value).
		static Phone Village(params (int TypeId, string Field, int Value)[] set) => Phone.InVillage(player => {
			// Only the given pairs are written; tests that need mission 5 done pass (5,
			// "completed", 1) themselves.
			foreach (utils.SimpleJSON.JSONNode item in player["items"]) {
				foreach (var s in set.Where(s => s.TypeId == item["typeId"].AsInt)) {
					item[s.Field] = s.Value;
				}
			}
		});

		static int Amount(Phone phone, int typeId) =>
			phone.Server.StateOf("1")["items"].AsArray.First(i => i["typeId"].AsInt == typeId)["amount"].AsInt;

		static void Gone(Phone phone, string text)
		{
			// Waits up to 100 polls of 100 ms for the text to leave the screen before the final
			// check.
			for (var i = 0; i < 100 && phone.Screen().Any(l => l.Contains(text)); i++) {
				Thread.Sleep(100);
			}
			Assert.DoesNotContain(phone.Screen(), l => l.Contains(text));
		}

		// The tutorial's arrow shows and the button is drawn above its overlay (the last shade).
		static void Highlighted(Phone phone, string button)
		{
			for (var until = DateTime.Now.AddSeconds(20); DateTime.Now < until; Thread.Sleep(100)) {
				var screen = phone.Screen();
				// With no shade on screen LastIndexOf gives -1 and Skip(-1) skips nothing, so the
				// whole screen is searched.
				if (screen.Contains("ui.tutor.arrow") && screen.Skip(screen.LastIndexOf("ui.shade.black50 [button]")).Contains(button)) {
					return;
				}
			}
			Assert.Fail(button + " is not highlighted:\n" + string.Join("\n", phone.Screen()));
		}
	}
}
