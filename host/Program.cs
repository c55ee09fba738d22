using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using server;
using TMPro;
using ui.scene;
using UnityEngine;
using UnityEngine.UI;

// Does Unity's part for the game: the scene (main camera and the GameObject carrying GameScene), the frame loop
// in real time, and the phone's screen, touch and keyboard as commands typed between frames:
//   screen              the visible objects in draw order: name, "text", [button], (disabled)
//   tap NAME [N]        touch the N-th visible button named NAME
//   key up|down|left|right   hold that key for one frame
//   type TEXT           fill the open on-screen keyboard and close it
//   quit                (also at the end of input)
// The game server is started in-process unless GAME_SERVER gives its address.
public static class Program
{
	public static void Main()
	{
		GameServer gameServer = null;
		// Only when GAME_SERVER is unset or empty is a server started here, and Rpc.ServerUrl
		// pointed at it. Otherwise the URL is left as it is.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER"))) {
			gameServer = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"),
				Path.Combine(Application.persistentDataPath, "..", "game-server-players.json"));
			gameServer.Start();
			system.Settings.Rpc.ServerUrl = gameServer.Url;
		}

		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("GameScene").AddComponent<GameScene>();

		var commands = new BlockingCollection<string>();
		// Console.ReadLine blocks, so input is read on a background thread and only queued. The
		// frame loop drains the queue between frames. End of input queues "quit" so the loop
		// always ends.
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				commands.Add(line);
			}
			commands.Add("quit");
		}) {IsBackground = true}.Start();

		while (true) {
			Frames.Run();
			string command;
			while (commands.TryTake(out command)) {
				if (!Run(command.Trim())) {
					gameServer?.Stop();
					return;
				}
			}
			// About 16 ms between frames, plus the time each frame takes.
			Thread.Sleep(16);
		}
	}

	static bool Run(string command)
	{
		// An empty command gives an empty first word, which the "" case ignores.
		var word = command.Split(' ')[0];
		var rest = command.Substring(word.Length).Trim();
		switch (word) {
			case "screen":
				Console.WriteLine("== screen");
				foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) {
					Print(root);
				}
				Console.WriteLine("==");
				break;
			case "tap":
				var parts = rest.Split(' ');
				// The last word is the index only if there is more than one word and it parses as
				// an int. "tap OK 2" taps the second OK; "tap 3" looks for a button named "3". An
				// index of 0 or less skips nothing, so it acts like 1.
				var counted = parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out _);
				var n = counted ? int.Parse(parts[parts.Length - 1]) : 1;
				var name = counted ? string.Join(" ", parts.Take(parts.Length - 1)) : rest;
				var button = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
					.SelectMany(Visible).Select(t => t.GetComponent<Selectable>())
					.Where(s => s != null && s.name == name).Skip(n - 1).FirstOrDefault();
				if (button == null) {
					Console.WriteLine("no button " + name + " " + n);
				} else {
					button.Tap();
				}
				break;
			case "key":
				// The key is down for exactly one Frames.Run and released before the next frame.
				Input.SetKey(rest, true);
				Frames.Run();
				Input.SetKey(rest, false);
				break;
			case "type":
				TouchScreenKeyboard.Type(rest);
				break;
			case "quit":
				return false;
			case "":
				break;
			default:
				Console.WriteLine("commands: screen, tap NAME [N], key up|down|left|right, type TEXT, quit");
				break;
		}
		return true;
	}

	/// <summary>
	/// Yields t, then each child's subtree in child-index order: depth first, parent before
	/// children. Every descendant is yielded.
	/// </summary>
	static System.Collections.Generic.IEnumerable<Transform> Visible(Transform t)
	{
		yield return t;
		for (var i = 0; i < t.childCount; i++) {
			foreach (var child in Visible(t.GetChild(i))) {
				yield return child;
			}
		}
	}

	static void Print(Transform root)
	{
		foreach (var t in Visible(root)) {
			var text = t.GetComponent<TextMeshProUGUI>();
			var selectable = t.GetComponent<Selectable>();
			Console.WriteLine(t.name + (text != null ? " \"" + text.text + "\"" : "")
				+ (selectable != null ? " [button]" : "") + (selectable != null && !selectable.interactable ? " (disabled)" : ""));
		}
	}
}
