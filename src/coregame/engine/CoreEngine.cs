/*
 * Builds a game Context from a JSON config and drives the turns. The constructor lays tiles into a
 * flat width*height array, places objects on them and wires up the managers. Start queues the
 * opening sequence. Each FeedPlayerInput call resolves one player move, then usually a field move
 * in which traps, potions, mission items, the hero and monsters act. All visual work is appended
 * to the Context chain through Then, Fork and WhenAll, so the order of those calls is the playback
 * order. SetRenderer must run before Start or FeedPlayerInput, since both use ctx.Renderer and the
 * chain tail it seeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.action.impl;
using coregame.engine.ctx;
using coregame.engine.dialogue;
using coregame.engine.input;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.mission;
using coregame.engine.pathfinder;
using coregame.engine.skill;
using coregame.engine.tile;
using coregame.system.error;
using library.tutorialItem.tutorialItem;
using utils.SimpleJSON;

namespace coregame.engine
{
	public class CoreEngine : ICoreEngine
	{
		readonly Context _ctx;

		public CoreEngine(JSONNode config)
		{
			int width = config["width"].AsInt;
			int height = config["height"].AsInt;
			// Tiles are stored row-major: tile (x, y) sits at x + y * width. In a 10-wide map, (3,
			// 2) is index 23. Context.GetTileOrNullAt uses the same formula.
			var map = new Tile[width * height];

			foreach (JSONNode tileJson in config["map"].AsArray) {
				Tile tile = new Tile(tileJson);
				int arrPos = tile.X + tile.Y * width;
				// Two config tiles at the same coordinates throw GameException rather than one
				// silently replacing the other.
				if (map[arrPos] != null) {
					throw new GameException(String.Format("Tile {0}, {1} already occupied", tile.X, tile.Y));
				}
				map[arrPos] = tile;
			}

			Dictionary<int, MapObject> idPool = new Dictionary<int, MapObject>();

			Hero hero = null;
			foreach (JSONNode mapObjectJson in config["objects"].AsArray) {
				int x = mapObjectJson["x"].AsInt;
				int y = mapObjectJson["y"].AsInt;

				MapObject mapObject = MapObject.FromJson(mapObjectJson);
				// Each object is placed on the tile with the same row-major index, taken from the
				// array filled above.
				mapObject.MoveToLocation(map[x + y * width]);
				if (mapObject.GetMapObjectType() == MapObjectType.Hero) {
					// If several objects are of type Hero, the last one read wins. If there are
					// none, hero stays null and so does Context.Hero.
					hero = (Hero) mapObject;
				}
				// The pool is keyed by Id, so a duplicate Id overwrites the earlier entry without
				// error.
				idPool[mapObject.Id] = mapObject;
			}

			// The random source is seeded from the config, so the same config with the same
			// sequence of calls produces the same rolls.
			_ctx = new Context(width, height, map, hero, new Random(config["randomSeed"].AsInt), idPool
				, new MissionManager(config["mission"])
				, new DialogueManager(config["dialogues"])
				, new SkillManager(config["skills"]));

			// Neighbours are linked only once the Context exists, because InitializeNeighbours
			// receives it. Every array element is dereferenced here, so each index must hold a
			// tile by this point.
			foreach (Tile tile in map) {
				tile.InitializeNeighbours(_ctx);
			}
		}

		public List<Skill> Skills {
			get {
				return _ctx.SkillManager.SkillsList;
			}
		}

		public List<MissionEntry> MissionGoals {
			get { return _ctx.MissionManager.Missions; }
		}

		public void FeedPlayerInput(PlayerInput input)
		{
			// Input equal to the last rejected input, or input the InputManager says to skip, is
			// not recorded. The engine only queues another wait.
			if (input == _ctx.WrongInput || _ctx.InputManager.ShouldSkipInput(input)) {
				WaitPlayerInput();
				return;
			}
			_ctx.WrongInput = null;
			_ctx.RecordPlayerMove(input.Code);
			// A purchase counts as a recorded move but returns before any field move, and no new
			// wait is queued on this path.
			if (input.BuySkillAmount > 0) {
				_ctx.SkillManager.BuySkill(input, _ctx);
				return;
			}
			// Complete finishes the mission only once the main goals are done. Otherwise it falls
			// through and is handled as an ordinary hero action.
			if (input == PlayerInput.Complete && _ctx.MissionManager.Status == MissionManager.CompleteStatus.CompletedMain) {
				_ctx.DialogueManager.TriggerMissionComplete(_ctx);
				_ctx.StatisticsManager.SetString("status", "victory");
				_ctx.Then(_ctx.KinoManager.OnMissionEnd(_ctx));
				_ctx.Then(_ctx.Renderer.CompleteMission(true, GetPlayerMoves()));
				_ctx.Renderer.Log(_ctx.StatisticsManager.GetJson());
				WaitPlayerInput();
				return;
			}
			_ctx.Then(_ctx.Renderer.Zoom(true));
			_ctx.DialogueManager.TriggerPlayerMoveNumber(_ctx);
			if (input.SkillType != SkillType.None) {
				_ctx.Then(_ctx.SkillManager.ProcessUseSkillInput(input.SkillType, _ctx));
			} else {
				_ctx.Hero.Act(input, _ctx);
			}
			// When the InputManager says so, traps, items and monsters do not act this turn.
			if (_ctx.InputManager.SkipFieldMove()) {
				WaitPlayerInput();
			} else {
				FieldMove();
			}
		}

		public void SetRenderer(IRenderer renderer)
		{
			_ctx.SetRenderer(renderer);
			renderer.InitContext(_ctx);
		}

		public void AddScenario(TutorialItemInMission item)
		{
			_ctx.KinoManager.AddScenario(item);
		}

		List<string> GetPlayerMoves()
		{
			return _ctx.PlayerMoves;
		}

		public void Start()
		{
			_ctx.StatisticsManager.SetString("status", "uncomplete");
			_ctx.Then(_ctx.Renderer.SpawnField(_ctx.Hero.Location, _ctx.SkillManager.SkillsList, _ctx.Width, _ctx.Height));
			_ctx.Then(_ctx.KinoManager.OnMissionStart(_ctx));
			_ctx.Fork(new ActionOpenMap(1, null).Apply(_ctx));
			_ctx.MissionManager.Start();
			_ctx.DialogueManager.TriggerMissionStart(_ctx);
			WaitPlayerInput();
		}

		public string GetJsonStatistics()
		{
			return _ctx.StatisticsManager.GetJson();
		}

		void FieldMove()
		{
			// Each pass copies the objects into a list before they act. Traps, then potions, then
			// mission items are appended in sequence to the chain.
			_ctx.Map.SelectMany(tile => tile.MapObjects).ToList().FilterTypes<Trap>().ForEach(t => { _ctx.Then(t.Turn(_ctx)); });
			_ctx.Map.SelectMany(tile => tile.MapObjects).ToList().FilterTypes<Potion>().ForEach(p => { _ctx.Then(p.Turn(_ctx)); });
			_ctx.Map.SelectMany(tile => tile.MapObjects).ToList().FilterTypes<MissionItem>().ForEach(i => { _ctx.Then(i.Turn(_ctx)); });

			_ctx.Then(_ctx.Hero.Attack(_ctx));
			List<IChainable> moves = new List<IChainable>();
			// Monsters and towers are collected once, before any of them moves, and the same set
			// is reused for the boost ticks below.
			var monsters = _ctx.Map.SelectMany(tile => tile.MapObjects).ToList().FilterTypes<Monster, Tower>();
			foreach (Character monster in monsters) {
				// Each monster's move and attack form their own sequence, and all these sequences
				// are handed together to WhenAll.
				moves.Add(monster.Turn(_ctx).Then(monster.Attack(_ctx)));
			}
			// WhenAll is skipped when there are no monsters. Context.WhenAll does not move the
			// chain tail, so the boost ticks below are chained onto the previous tail.
			if (moves.Count > 0) {
				_ctx.WhenAll(moves.ToArray());
			}
			foreach (Character monster in monsters) {
				_ctx.Then(monster.BoostsTick(_ctx));
			}
			_ctx.Then(_ctx.Hero.BoostsTick(_ctx));

			// Defeat is checked before mission status, so if the hero dies on the turn the goals
			// are completed, the result is a loss.
			if (!_ctx.Hero.IsAlive()) {
				_ctx.DialogueManager.TriggerMissionComplete(_ctx);
				_ctx.StatisticsManager.SetString("status", "defeat");
				_ctx.Renderer.Log(_ctx.StatisticsManager.GetJson());
				_ctx.Then(_ctx.KinoManager.OnMissionEnd(_ctx));
				_ctx.Then(_ctx.Renderer.CompleteMission(false, GetPlayerMoves()));
			}
			else if (_ctx.MissionManager.Status == MissionManager.CompleteStatus.CompletedAll) {
				_ctx.DialogueManager.TriggerMissionComplete(_ctx);
				_ctx.StatisticsManager.SetString("status", "victory");
				_ctx.Renderer.Log(_ctx.StatisticsManager.GetJson());
				_ctx.Then(_ctx.KinoManager.OnMissionEnd(_ctx));
				_ctx.Then(_ctx.Renderer.CompleteMission(true, GetPlayerMoves()));
			} else if (_ctx.MissionManager.Status == MissionManager.CompleteStatus.CompletedMain) {
				_ctx.Renderer.AllowComplete();
			}
			WaitPlayerInput();
		}

		void WaitPlayerInput()
		{
			// One frame is skipped before the renderer is asked to wait for input.
			_ctx.Then(_ctx.Renderer.SkipFrames(1));
			_ctx.Then(_ctx.Renderer.WaitPlayerInput(this));
		}
	}
}
