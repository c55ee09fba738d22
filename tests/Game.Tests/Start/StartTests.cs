using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using utils.SimpleJSON;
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
			Assert.Equal(1, phone.Server.StateOf("1")["items"].AsArray.Count(i => i["typeId"].AsInt == 6 && i["amount"].AsInt == 1));
		}

		[Fact]
		public void ReturningPlayerIsAuthenticatedSeesTheVillageAndDownloadsNothingUnchanged()
		{
			var players = Path.Combine(Directory.CreateTempSubdirectory("server-").FullName, "players.json");
			string dataPath;
			using (var first = new Phone(Phone.NewServer(players))) {
				first.WaitFor("coregame.zoom [button]");
				dataPath = first.DataPath;
				first.Server.Stop();
			}
			var lib = Path.Combine(dataPath, "assets", "lib", "lib.json");
			var downloaded = File.GetLastWriteTimeUtc(lib);
			var saved = JSON.Parse(File.ReadAllText(players));
			foreach (JSONNode item in saved["players"][0]["items"]) {
				if (item["typeId"].AsInt == 6) {
					item["amount"] = 2;
				}
			}
			File.WriteAllText(players, saved.ToString());

			using var second = new Phone(Phone.NewServer(players), dataPath);

			var screen = second.WaitFor("ui.nav.team [button]");
			Assert.Contains("village.col._400._0.large [button]", screen);
			Assert.Contains("AppMetrica: event Auth ", second.Log);
			Assert.DoesNotContain("AppMetrica: event Registration ", second.Log);
			Assert.Equal(downloaded, File.GetLastWriteTimeUtc(lib));
		}

		[Fact]
		public void ServerThatIsDownDoesNotHangTheStartAndItsErrorIsShown()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			using var phone = new Phone(serverUrl: "http://localhost:" + port);
			phone.WaitFor("[ProgressBar]");
			phone.WaitForLog("Registration failed");
			phone.WaitForLog("Registration failed");

			using var server = Phone.NewServer(port: port);

			var screen = phone.WaitFor("Connection refused");
			Assert.Contains(screen, l => l.Contains("\"Continue\""));
		}
	}
}
