using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
			Assert.Equal(1, phone.Server.StateOf("1")["items"].AsArray.Count(i => i["typeId"].AsInt == 6 && i["amount"].AsInt == 1));
		}

		[Fact]
		public void ReturningPlayerIsAuthenticatedSeesTheVillageAndDownloadsNothingUnchanged()
		{
			using var phone = Phone.InVillage();
			var lib = Path.Combine(phone.DataPath, "assets", "lib", "lib.json");

			Assert.Contains("village.col._400._0.large [button]", phone.Screen());
			Assert.Contains("AppMetrica: event Auth ", phone.Log);
			Assert.DoesNotContain("AppMetrica: event Registration ", phone.Log);
			Assert.True(File.GetLastWriteTimeUtc(lib) < phone.Started);
		}

		[Fact]
		public void ChangedAssetsReachThePhoneFromAServerOnTheSameAddress()
		{
			var data = Directory.CreateTempSubdirectory("data-").FullName;
			foreach (var file in Directory.GetFiles(Path.Combine(TestEnv.Repo, "data"), "*", SearchOption.AllDirectories)) {
				var to = Path.Combine(data, Path.GetRelativePath(Path.Combine(TestEnv.Repo, "data"), file));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(file, to);
			}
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
			again.Start(port);

			using var phone = new Phone(again, dataPath);
			phone.WaitFor("coregame.zoom [button]");

			Assert.Contains("\"Go on\"", File.ReadAllText(Path.Combine(dataPath, "assets", "texts", "en.json")));
		}

		[Fact]
		public void ServerThatIsDownIsWaitedForAndTheStartGoesOnOnceItIsUp()
		{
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
