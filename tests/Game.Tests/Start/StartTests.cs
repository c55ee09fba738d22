/*
 * Drives the game end to end through a Phone and a local game server, checking first-run
 * registration, download retries, corrupted local data, clock sync, returning players, changed
 * assets and a late server. Tests wait for screen lines such as the battle's zoom button, then
 * check the log, files under the phone's data path or the server's player state.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using server;
using Xunit;

namespace Game.Tests.Start
{
	public class StartTests
	{
		[Fact]
		public void NewPlayerIsRegisteredAndGoesStraightIntoTheFirstBattle()
		{
			using var phone = new Phone();

			phone.WaitFor("[ProgressBar]");
			phone.WaitFor("coregame.zoom [button]");

			Assert.Contains("AppMetrica: event Registration ", phone.Log);
			Assert.DoesNotContain(phone.Log, l => l.StartsWith("AppMetrica: event CompleteTeamLevel"));
			// Registration must leave exactly one player-level item with amount 1 in player "1"'s
			// server state.
			Assert.Equal(1, phone.Server.StateOf("1")["items"].AsArray.Count(i => i["typeId"].AsInt == state.PermanentId.IdPlayerLevel && i["amount"].AsInt == 1));
			phone.Send("tap no such button");
			phone.WaitForLog("no button no such button 1");
		}

		[Fact]
		public void IndexThatFailsToDownloadIsFetchedAgainAndAnAtlasThatFailsIsLeftOut()
		{
			using var server = Phone.NewServer();
			var indexFails = 2;
			// && binds tighter than ||, so the atlas always gets 503 and the index only while the
			// counter, decremented just for index requests, stays at or above zero: 2→1 and 1→0
			// fail, 0→−1 passes, so the third index request is the first through.
			using var proxy = new Loopback(path => path == "/assets/files/atlas/village.atlas"
				|| path == "/assets/index.json" && Interlocked.Decrement(ref indexFails) >= 0 ? (503, "down") : null, server.Url);
			using var phone = new Phone(server, serverUrl: proxy.Url);

			phone.WaitFor("coregame.zoom [button]");

			Assert.Contains(phone.Log, l => l.StartsWith("Index download failed, trying again: "));
			Assert.Contains(phone.Log, l => l.Contains("Asset not downloaded: "));
			Assert.False(File.Exists(Path.Combine(phone.DataPath, "assets", "atlas", "village.atlas")));
			Assert.True(File.Exists(Path.Combine(phone.DataPath, "assets", "atlas", "ui.atlas")));
		}

		[Fact]
		public void UnreadableLocalDataStartsTheGameAsANewPlayer()
		{
			using var server = Phone.NewServer();
			string dataPath;
			using (var first = new Phone(server)) {
				first.WaitFor("coregame.zoom [button]");
				dataPath = first.DataPath;
			}
			var file = Path.Combine(dataPath, "data.dt");
			var bytes = File.ReadAllBytes(file);
			// Both files are cut to half of data.dt's bytes; the second phone on that folder must
			// then register afresh, seen as player "2" on the server.
			File.WriteAllBytes(file, bytes[..(bytes.Length / 2)]);
			File.WriteAllBytes(Path.Combine(dataPath, "playerData.dat"), bytes[..(bytes.Length / 2)]);

			using var phone = new Phone(server, dataPath);
			phone.WaitFor("coregame.zoom [button]");

			Assert.NotNull(server.StateOf("2"));
		}

		[Fact]
		public void TimeSyncShiftsTheClockByTheAverageOfTheAnsweredRequests()
		{
			var asked = 0;
			// The second request gets 503 and each other one gets the current Unix time plus 1000
			// s as invariant text, so a shift near 1000 s shows the failed request was left out of
			// the average.
			using var time = new Loopback(path => Interlocked.Increment(ref asked) == 2 ? (503, "down")
				: (200, (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + 1000).ToString(CultureInfo.InvariantCulture)));
			system.Settings.Rpc.ServerUrl = time.Url;
			double Shift() => utils.UnixTime.Microtime() - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
			var before = Shift();
			var done = false;
			var culture = CultureInfo.CurrentCulture;
			// Under de-DE the decimal separator is a comma, so the sync runs where a
			// culture-dependent read of "1000.5" would go wrong; finally restores the culture for
			// later tests.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try {
				new UnityEngine.GameObject("TimeSync").AddComponent<Runner>().StartCoroutine(Sync(() => done = true));
				// The coroutine only advances as frames run, so a frame is pumped every 16 ms
				// until Sync reports done or 30 s pass.
				for (var until = DateTime.Now.AddSeconds(30); !done && DateTime.Now < until; Thread.Sleep(16)) {
					UnityEngine.Frames.Run();
				}
			} finally {
				CultureInfo.CurrentCulture = culture;
			}

			Assert.InRange(Shift() - before, 995, 1005);
		}

		static IEnumerator Sync(Action done)
		{
			yield return system.TimeSync.SyncTime();
			done();
		}

		class Runner : UnityEngine.MonoBehaviour
		{
		}

		[Fact]
		public void ReturningPlayerIsAuthenticatedSeesTheVillageAndDownloadsNothingUnchanged()
		{
			using var phone = Phone.InVillage();
			var lib = Path.Combine(phone.DataPath, "assets", "lib", "lib.json");

			Assert.Contains("village.col._400._0.large [button]", phone.Screen());
			Assert.Contains("AppMetrica: event Auth ", phone.Log);
			Assert.DoesNotContain("AppMetrica: event Registration ", phone.Log);
			// A write time before the phone started shows the unchanged library was kept, not
			// downloaded again.
			Assert.True(File.GetLastWriteTimeUtc(lib) < phone.Started);
		}

		[Fact]
		public void ChangedAssetsReachThePhoneFromAServerOnTheSameAddress()
		{
			var data = TestEnv.CopyData();
			var en = Path.Combine(data, "texts", "en.json");
			var server = new GameServer(data, Path.Combine(data, "server", "players.json"));
			server.Start();
			var port = new Uri(server.Url).Port;
			string dataPath;
			using (var first = new Phone(server)) {
				first.WaitFor("coregame.zoom [button]");
				dataPath = first.DataPath;
				server.Stop();
			}
			File.WriteAllText(en, File.ReadAllText(en).Replace("\"Continue\"", "\"Go on\""));
			using var again = new GameServer(data, Path.Combine(data, "server", "players.json"));
			// Reusing the first server's port keeps the address the old data folder knows, so the
			// phone must pick up the edited en.json from it.
			again.Start(port);

			using var phone = new Phone(again, dataPath);
			phone.WaitFor("coregame.zoom [button]");

			Assert.Contains("\"Go on\"", File.ReadAllText(Path.Combine(dataPath, "assets", "texts", "en.json")));
		}

		[Fact]
		public void ServerThatIsDownIsWaitedForAndTheStartGoesOnOnceItIsUp()
		{
			// Binding port 0 and stopping again yields a port with no listener for the first part
			// of the test.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			using var phone = new Phone(serverUrl: "http://localhost:" + port);
			phone.WaitFor("[ProgressBar]");
			phone.WaitForLog("No answer from the server");

			using var server = Phone.NewServer(port: port);

			phone.WaitFor("coregame.zoom [button]");
			Assert.NotNull(server.StateOf("1"));
		}
	}
}
