using System.Collections.Generic;
using System.Linq;
using System.Threading;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests.Battle
{
	// A battle played from the host as a player plays it: arrow keys one turn at a time, dialogs tapped away.
	static class Play
	{
		// U, B (down), L, R: each pressed once the turn before has played out.
		public static void Keys(Phone phone, string keys)
		{
			// Any token other than U, B or L is sent as "right", and a double space or an empty
			// string yields an empty token that does the same.
			foreach (var key in keys.Split(' ')) {
				// A fixed wait rather than a wait on the screen: the next key is sent 1.5 s after
				// the previous one, however long that turn took.
				Thread.Sleep(1500);
				phone.Send("key " + (key == "U" ? "up" : key == "B" ? "down" : key == "L" ? "left" : "right"));
			}
		}

		// Taps the n-th skill of the footer once the battle waits for the player.
		public static void Skill(Phone phone, int n)
		{
			Thread.Sleep(1500);
			phone.Tap("ui.frame.ability", n);
		}

		/// <summary>
		/// Waits for text, taps the bubble away, and returns the screen that then shows up, or the
		/// dialog's own screen when then is null.
		/// </summary>
		public static List<string> Dialog(Phone phone, string text, string then = null)
		{
			var screen = phone.WaitFor(text);
			phone.Tap("ui.area.bubble");
			return then == null ? screen : phone.WaitFor(then);
		}

		// A new player in the first battle (mission 5) past its two opening dialogs.
		public static Phone FirstBattle()
		{
			var phone = new Phone();
			Dialog(phone, "Welcome to Turtle Bay", "Swipe to move");
			Dialog(phone, "Swipe to move", "coregame.tile.hero");
			return phone;
		}

		// A level-1 player past missions 5 and 7 (and 8 if again: then the win gives at most 99 xp, so that its random xp
		// never reaches level 2) starts the Old Fort (mission 8) from the region map.
		public static Phone Fort(bool again = false)
		{
			// Only with again is the game data copied, with mission 8's type-1 reward capped at
			// 99; otherwise null keeps the shipped data.
			var data = again ? TestEnv.CopyData(lib =>
				lib["item"].AsArray.First(i => i["typeId"].AsInt == 8)["rewards"].AsArray.First(r => r["typeId"].AsInt == 1)["max"] = 99) : null;
			var phone = Phone.InVillage(player => {
				foreach (JSONNode item in player["items"]) {
					var typeId = item["typeId"].AsInt;
					if (typeId == 6 || typeId == 29) {
						item["amount"] = 1;
					} else if (typeId == 5 || typeId == 7 || typeId == 8 && again) {
						item["completed"] = 1;
					}
				}
			}, data: data);
			// Each tap waits for the next screen's marker, so the following tap never lands on the
			// screen before it.
			phone.Tap("ui.nav.map", then: "\"Turtle Bay\"");
			phone.Tap("mission.map.icon.port.normal", then: "mission.marker.patrol.normal [button]");
			phone.Tap("mission.marker.patrol.normal", then: "Destroy the tower that guards the fort.");
			phone.Tap("splash.btn.green", then: "[Txt] \"To battle\"");
			phone.Tap("splash.btn.green", then: "I will wait in the boat.");
			return phone;
		}

		// The goal counters shown, "progress/required" each (a counter's texts are drawn right to left).
		public static string Goals(List<string> screen) =>
			string.Join(" ", screen.Select((l, i) => l == "[Txt] \"/\"" ? Text(screen[i + 1]) + "/" + Text(screen[i - 1]) : null).Where(g => g != null));

		// The footer's skill counts, in drawing order.
		public static string Counts(List<string> screen) =>
			string.Join(" ", screen.SkipWhile(l => !l.StartsWith("ui.marginal.footer")).Where(l => l.StartsWith("[Txt]")).Select(Text));

		/// <summary>
		/// Drops the 7-character prefix `[Txt] "` and the closing quote, e.g. `[Txt] "12"` gives
		/// 12.
		/// </summary>
		static string Text(string line) => line.Substring(7).TrimEnd('"');

		/// <summary>
		/// Reads the server's stored state for user "1", not the screen; First throws if no item
		/// has that typeId.
		/// </summary>
		public static JSONNode Item(Phone phone, int typeId) =>
			phone.Server.StateOf("1")["items"].AsArray.First(i => i["typeId"].AsInt == typeId);

		public static void NoErrors(Phone phone) => Assert.DoesNotContain(phone.Log, l => l.StartsWith("Error:"));
	}
}
