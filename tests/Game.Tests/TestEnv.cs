using System;
using System.IO;
using library.root;
using state;
using utils.SimpleJSON;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// The game keeps its state in statics, as on a phone: tests run one at a time on one data folder.
	public static class TestEnv
	{
		public static readonly string Repo = FindRepo();

		static TestEnv()
		{
			// The process id keeps separate test runs from sharing one data folder.
			UnityEngine.Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		}

		// The shipped library and a new player's start state, as the game applies them.
		public static void InitLibrary()
		{
			// The library goes first: the start state's items are looked up in it.
			GameState.InitFromLib(new LibRoot(JSON.Parse(File.ReadAllText(Path.Combine(Repo, "data", "lib", "lib.json")))));
			GameState.UpdateState(JSON.Parse(File.ReadAllText(Path.Combine(Repo, "data", "server", "start-state.json"))));
		}

		// The downloaded assets as the phone keeps them: the data folder under persistentDataPath/assets.
		public static void CopyAssets(string folder)
		{
			var target = Path.Combine(UnityEngine.Application.persistentDataPath, "assets", folder);
			Directory.CreateDirectory(target);
			foreach (var file in Directory.GetFiles(Path.Combine(Repo, "data", folder))) {
				// Overwrites, because an earlier test in the same process may have copied the
				// files already.
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
			}
		}

		// A copy of data/ that a test may change; editLib changes its library (lib/lib.json) first.
		public static string CopyData(Action<JSONNode> editLib = null)
		{
			var data = Directory.CreateTempSubdirectory("data-").FullName;
			foreach (var file in Directory.GetFiles(Path.Combine(Repo, "data"), "*", SearchOption.AllDirectories)) {
				var to = Path.Combine(data, Path.GetRelativePath(Path.Combine(Repo, "data"), file));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(file, to);
			}
			if (editLib != null) {
				var libFile = Path.Combine(data, "lib", "lib.json");
				var lib = JSON.Parse(File.ReadAllText(libFile));
				editLib(lib);
				File.WriteAllText(libFile, lib.ToString());
			}
			return data;
		}

		static string FindRepo()
		{
			var dir = AppContext.BaseDirectory;
			// Must run under the repository. At the root, GetDirectoryName returns null and
			// Path.Combine throws.
			while (!Directory.Exists(Path.Combine(dir, "data"))) {
				dir = Path.GetDirectoryName(dir);
			}
			return dir;
		}
	}
}
