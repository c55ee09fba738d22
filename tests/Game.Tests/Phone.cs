/*
 * Runs the game host as a child dotnet process against a GameServer and collects its standard
 * output into a line list shared under a lock. Commands go in through Send as text lines. Screen
 * asks for a dump and cuts out the lines between "== screen" and "==" that arrive after the
 * request; WaitFor, Tap and WaitForLog poll on top of that. InVillage boots once to get a saved
 * player file, edits that file, then starts a second host on the same data folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using server;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests
{
	// The game as a player runs it: the host example in its own process (Unity's part: scene, frames, screen, touch,
	// keyboard) against the game-server stand-in started here on a free port.
	public sealed class Phone : IDisposable
	{
		public readonly GameServer Server;
		public readonly string DataPath;
		public readonly DateTime Started = DateTime.UtcNow;
		readonly Process _host;
		readonly List<string> _lines = new List<string>();

		public Phone(GameServer server = null, string dataPath = null, string serverUrl = null)
		{
			// With serverUrl given no server is made and Server stays null; the host then gets
			// that URL instead.
			Server = server ?? (serverUrl == null ? NewServer() : null);
			DataPath = dataPath ?? Directory.CreateTempSubdirectory("phone-").FullName;
			// Host.dll is loaded from the test output folder, with standard input and output
			// redirected so commands can be sent and dumps read back.
			var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
			};
			start.Environment["GAME_SERVER"] = serverUrl ?? Server.Url;
			start.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
			_host = Process.Start(start);
			_host.OutputDataReceived += (s, e) => {
				lock (_lines) {
					// A null Data, as at the end of the stream, is stored as an empty line.
					_lines.Add(e.Data ?? "");
				}
			};
			_host.BeginOutputReadLine();
		}

		// A player past the first battle, in the village; edit changes the player's saved state ({items, name, ...}) first,
		// file the server's saved file ({players: [...]}); data is the server's data folder.
		public static Phone InVillage(Action<JSONNode> edit = null, Action<JSONNode> file = null, string data = null)
		{
			var players = Path.Combine(Directory.CreateTempSubdirectory("server-").FullName, "players.json");
			string dataPath;
			// The first boot runs until the battle's zoom button shows; the server is stopped
			// before its players.json is read and edited.
			using (var first = new Phone(NewServer(players, data: data))) {
				first.WaitFor("coregame.zoom [button]");
				dataPath = first.DataPath;
				first.Server.Stop();
			}
			var saved = JSON.Parse(File.ReadAllText(players));
			var player = saved["players"][0];
			foreach (JSONNode item in player["items"]) {
				// The player level item is set to 2 before the edit callbacks run, so they can
				// override it.
				if (item["typeId"].AsInt == state.PermanentId.IdPlayerLevel) {
					item["amount"] = 2;
				}
			}
			edit?.Invoke(player);
			file?.Invoke(saved);
			File.WriteAllText(players, saved.ToString());
			// Reusing the first host's DataPath keeps what it stored locally; the village is ready
			// once the team button shows.
			var phone = new Phone(NewServer(players, data: data), dataPath);
			phone.WaitFor("ui.nav.team [button]");
			return phone;
		}

		public static GameServer NewServer(string playersFile = null, int port = 0, string data = null)
		{
			// By default the repository's data folder and a fresh players file, with port 0 for a
			// free port.
			var server = new GameServer(data ?? Path.Combine(TestEnv.Repo, "data"),
				playersFile ?? Path.Combine(Directory.CreateTempSubdirectory("server-").FullName, "players.json"));
			server.Start(port);
			return server;
		}

		public string[] Log {
			get {
				lock (_lines) {
					return _lines.ToArray();
				}
			}
		}

		public void Send(string command) => _host.StandardInput.WriteLine(command);

		public List<string> Screen()
		{
			// The line count is taken before sending, so a dump from an earlier request is never
			// matched.
			int from;
			lock (_lines) {
				from = _lines.Count;
			}
			Send("screen");
			// 500 tries 20 ms apart, about 10 s; Math.Max keeps the search for "==" valid while
			// "== screen" has not arrived.
			for (var i = 0; i < 500; i++) {
				var lines = Log.Skip(from).ToList();
				var begin = lines.IndexOf("== screen");
				var end = lines.IndexOf("==", Math.Max(begin, 0));
				if (begin >= 0 && end > begin) {
					return lines.GetRange(begin + 1, end - begin - 1);
				}
				Thread.Sleep(20);
			}
			throw new TimeoutException("no screen");
		}

		// Looks at the screen until a line holds the text.
		public List<string> WaitFor(string text, int seconds = 30)
		{
			var screen = new List<string>();
			for (var until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until; Thread.Sleep(100)) {
				screen = Screen();
				if (screen.Any(l => l.Contains(text))) {
					return screen;
				}
			}
			Assert.Fail("\"" + text + "\" not seen; the screen:\n" + string.Join("\n", screen) + "\nthe log:\n" + string.Join("\n", Log.TakeLast(40)));
			return screen;
		}

		public void WaitForLog(string start, int seconds = 30)
		{
			for (var until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until; Thread.Sleep(50)) {
				if (Log.Any(l => l.StartsWith(start))) {
					return;
				}
			}
			Assert.Fail("no log line \"" + start + "\"");
		}

		public List<string> Tap(string name, int n = 1, string then = null)
		{
			// The name and n go to the host as given; without then nothing is awaited and null is
			// returned.
			Send("tap " + name + " " + n);
			return then == null ? null : WaitFor(then);
		}

		public void Dispose()
		{
			// The host gets 5 s to quit before it is killed; an IOException from a closed input
			// pipe is ignored.
			try {
				Send("quit");
				if (!_host.WaitForExit(5000)) {
					_host.Kill();
				}
			} catch (IOException) {
			}
		}
	}
}
