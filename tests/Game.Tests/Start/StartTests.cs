using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
			using var phone = Phone.InVillage();
			var lib = Path.Combine(phone.DataPath, "assets", "lib", "lib.json");

			Assert.Contains("village.col._400._0.large [button]", phone.Screen());
			Assert.Contains("AppMetrica: event Auth ", phone.Log);
			Assert.DoesNotContain("AppMetrica: event Registration ", phone.Log);
			Assert.True(File.GetLastWriteTimeUtc(lib) < phone.Started);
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
