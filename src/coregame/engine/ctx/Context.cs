/*
 * Holds the shared game state handed to every engine component: the map, the hero, the managers,
 * the random source and the recorded player moves. It also owns the render chain. _lastAction is
 * the chain's tail, seeded by SetRenderer. Then appends a step and advances the tail, while Fork
 * and WhenAll attach to the current tail without moving it. SetRenderer must therefore run before
 * any chaining call, and the order of Then calls fixes the playback order.
 */
using System;
using System.Collections.Generic;
using coregame.engine.action.impl;
using coregame.engine.dialogue;
using coregame.engine.input;
using coregame.engine.kino;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.mission;
using coregame.engine.pathfinder;
using coregame.engine.skill;
using coregame.engine.stat;
using coregame.engine.tile;

namespace coregame.engine.ctx
{
	public class Context
	{
		readonly DialogueManager _dialogueManager;
		readonly StatisticsManager _statisticsManager = new StatisticsManager();
		readonly KinoManager _kinoManager = new KinoManager();
		readonly InputManager _inputManager = new InputManager();
		public Dictionary<int, MapObject> IdPool;

		readonly Hero _hero;
		readonly Tile[] _map;
		readonly MissionManager _missionManager;
		readonly PathFinder _pathFinder;
		readonly Random _rnd;
		readonly SkillManager _skillManager;
		/// <summary>
		/// Holds the tail of the render chain. It is null until SetRenderer runs, so Then, Fork or
		/// WhenAll called earlier would dereference null.
		/// </summary>
		IChainable _lastAction;
		readonly List<string> _playerMoves = new List<string>();

		public Context(int width, int height, Tile[] map, Hero hero, Random rnd, Dictionary<int, MapObject> idPool, MissionManager missionManager, DialogueManager dialogueManager, SkillManager skillManager)
		{
			Width = width;
			Height = height;
			_rnd = rnd;
			_map = map;
			IdPool = idPool;
			_missionManager = missionManager;
			_dialogueManager = dialogueManager;
			_skillManager = skillManager;
			_pathFinder = new PathFinder(this);
			_hero = hero;
		}

		public int Height { get; private set; }
		public int Width { get; private set; }
		public List<string> PlayerMoves {
			get { return _playerMoves; }
		}

		public Tile[] Map {
			get {
				return _map;
			}
		}

		public Hero Hero {
			get {
				return _hero;
			}
		}

		public IRenderer Renderer { get; private set; }

		public MissionManager MissionManager {
			get {
				return _missionManager;
			}
		}

		public DialogueManager DialogueManager {
			get {
				return _dialogueManager;
			}
		}

		public SkillManager SkillManager {
			get {
				return _skillManager;
			}
		}

		public PathFinder PathFinder {
			get {
				return _pathFinder;
			}
		}

		public StatisticsManager StatisticsManager {
			get {
				return _statisticsManager;
			}
		}

		public KinoManager KinoManager {
			get {
				return _kinoManager;
			}
		}

		public InputManager InputManager {
			get {
				return _inputManager;
			}
		}

		public int MoveNumber { get; private set; }

		public void SetRenderer(IRenderer renderer)
		{
			Renderer = renderer;
			_lastAction = renderer.GetInitialChainable();
		}

		public void RecordPlayerMove(string playerMove)
		{
			_playerMoves.Add(playerMove);
			MoveNumber++;
		}

		public bool RandomBool(double probabilityPercent) {
			// Takes the percent as a double and compares the draw against a scaled threshold. For
			// 25.0 the threshold is 0.25 * Int32.MaxValue, true for about a quarter of draws.
			// Fractions such as 2.5 are allowed.
			return _rnd.Next() < probabilityPercent / 100 * Int32.MaxValue;
		}

		public bool RandomBool(int probabilityPercent) {
			// Takes an integer percent and uses the draw modulo 100. For 30 the result is true
			// when Next() % 100 is 0 through 29. A value of 100 or more is always true, and 0 or
			// less is never true.
			return _rnd.Next() % 100 < probabilityPercent;
		}

		public Tile GetTileOrNullAt(int x, int y)
		{
			// Uses the same row-major index that built the map. Coordinates such as (-1, 0) or
			// (Width, 0) return null instead of wrapping to another row.
			return x >= 0 && y >= 0 && x < Width && y < Height ? _map[x + y * Width] : null;
		}

		public void Then(IChainable chainable)
		{
			// The new step is attached after the current tail and becomes the new tail, so
			// successive Then calls form a sequence.
			_lastAction.Then(chainable);
			_lastAction = chainable;
		}

		public void WhenAll(params IChainable[] chainables)
		{
			// The tail does not move, so the next Then attaches to the step before these
			// chainables, not after them.
			_lastAction.WhenAll(chainables);
		}

		public void Fork(IChainable chainable)
		{
			// Attaches the chainable alongside the current tail, leaving the tail unchanged.
			_lastAction.Fork(chainable);
		}

		/// <summary>
		/// CoreEngine.FeedPlayerInput compares each incoming input by reference against this value.
		/// A matching input is ignored, and an accepted move clears the value.
		/// </summary>
		public PlayerInput WrongInput { get; set; }
	}
}
