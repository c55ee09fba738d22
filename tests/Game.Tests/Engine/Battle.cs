/*
 * Runs a mission headless for engine tests. It parses a JSON config and tutorial scenarios into a
 * CoreEngine, registers itself as the renderer and starts the engine. What the engine shows is
 * recorded: dialog texts and "reward <typeId>" go in Shown, the result in Victory and Moves, and
 * the Context in Ctx. Play feeds input codes, while Tile, At, Char and Stats read the state back.
 * The static builders assemble the config strings that tests pass in.
 */
using System.Collections.Generic;
using System.Linq;
using coregame;
using coregame.cli;
using coregame.engine;
using coregame.engine.ctx;
using coregame.engine.input;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using library.tutorialItem;
using library.tutorialItem.tutorialItem;
using utils.SimpleJSON;

namespace Game.Tests.Engine
{
	// A mission played headless: CoreEngine driven by the game's CliRenderer, with what the engine shows recorded.
	public class Battle : CliRenderer, IRenderer
	{
		public readonly CoreEngine Engine;
		public Context Ctx;
		public readonly List<string> Shown = new List<string>();
		/// <summary>
		/// Stays null until the engine calls CompleteMission.
		/// </summary>
		public bool? Victory;
		public List<string> Moves;

		public Battle(string config, params string[] scenarios)
		{
			Engine = new CoreEngine(JSON.Parse(config));
			foreach (var scenario in scenarios) {
				// The cast throws if a scenario's JSON builds a tutorial item of another kind.
				Engine.AddScenario((TutorialItemInMission) TutorialItem.FromJSON(JSON.Parse(scenario)));
			}
			Engine.SetRenderer(this);
			Engine.Start();
		}

		/// <summary>
		/// Codes are fed in the order given; returning this lets calls chain.
		/// </summary>
		public Battle Play(params string[] codes)
		{
			foreach (var code in codes) {
				Engine.FeedPlayerInput(PlayerInput.FromCode(code));
			}
			return this;
		}

		public Tile Tile(int x, int y) => Ctx.GetTileOrNullAt(x, y);
		public Character At(int x, int y) => Tile(x, y).MapObjects.OfType<Character>().FirstOrDefault();
		/// <summary>
		/// The cast throws if the id belongs to a map object that is not a Character.
		/// </summary>
		public Character Char(int id) => (Character) Ctx.IdPool[id];
		/// <summary>
		/// Parses the engine's statistics afresh on each read.
		/// </summary>
		public JSONNode Stats => JSON.Parse(Engine.GetJsonStatistics());

		/// <summary>
		/// Battle lists IRenderer again in its bases, so calls made through the interface reach
		/// these new members rather than CliRenderer's. Each one records what it is given and then
		/// calls the base. Ctx stays null until the engine calls this.
		/// </summary>
		public new void InitContext(Context ctx) => Ctx = ctx;

		public new IChainable ShowDialog(string text)
		{
			Shown.Add(text);
			return base.ShowDialog(text);
		}

		public new IChainable ShowReward(int typeId, Tile location)
		{
			Shown.Add("reward " + typeId);
			return base.ShowReward(typeId, location);
		}

		public new IChainable CompleteMission(bool success, List<string> moves)
		{
			Victory = success;
			Moves = moves;
			return base.CompleteMission(success, moves);
		}

		// rows: '.' ground, '#' wall, 'x' out of map
		public static string Mission(string[] rows, string objects, string goals = "", string dialogues = "", string skills = "")
		{
			// Tiles are added row by row. For example, rows ".#" and "x." give ground at (0,0),
			// wall at (1,0), outOfMap at (0,1) and ground at (1,1).
			var tiles = new List<string>();
			for (var y = 0; y < rows.Length; y++) {
				for (var x = 0; x < rows[y].Length; x++) {
					var terrain = rows[y][x] == '#' ? "wall" : rows[y][x] == 'x' ? "outOfMap" : "ground";
					tiles.Add($"{{\"x\":{x},\"y\":{y},\"terrain\":\"{terrain}\",\"assetKeyBase\":\"tile\",\"assetKeyFog\":\"fog\"}}");
				}
			}
			// Width comes from the first row, so every row needs the same length. The seed is
			// fixed at 7. objects, goals, dialogues and skills are pasted in raw as array
			// contents, so callers join several items with commas themselves.
			return $"{{\"width\":{rows[0].Length},\"height\":{rows.Length},\"randomSeed\":7,\"map\":[{string.Join(",", tiles)}],"
				+ $"\"objects\":[{objects}],\"mission\":{{\"entries\":[{goals}]}},\"dialogues\":[{dialogues}],\"skills\":[{skills}]}}";
		}

		// level 1, stamina 20, agility 0, strength 20: 50 health, 21 attack, no armour
		public static string Hero(int x, int y, string extra = "") =>
			$"{{\"type\":\"hero\",\"id\":1,\"x\":{x},\"y\":{y},\"level\":1,\"stamina\":20,\"agility\":0,\"strength\":20,\"attackSpeed\":1,\"critMultiplier\":2{extra}}}";

		// neither crits nor dodges the hero, nor is crit or dodged by it, unless extra says so
		public static string Monster(int id, int x, int y, string extra = "", string type = "monster") =>
			$"{{\"type\":\"{type}\",\"id\":{id},\"typeId\":100,\"x\":{x},\"y\":{y},\"level\":1,\"health\":30,\"attack\":10,\"armor\":0,"
			+ $"\"attackSpeed\":1,\"critMultiplier\":2,\"radius\":1,\"aggressivity\":0,\"antiCritPercent\":1,\"antiDodgePercent\":1{extra}}}";

		/// <summary>
		/// extra is pasted straight after assetKey, so it must start with a comma or be empty; the
		/// same holds for Hero and Monster.
		/// </summary>
		public static string Item(string type, int id, int x, int y, string extra) =>
			$"{{\"type\":\"{type}\",\"id\":{id},\"x\":{x},\"y\":{y},\"assetKey\":\"item\"{extra}}}";
	}
}
