/*
 * Implements IRenderer as a no-op so the engine can run with no display. Every method that returns
 * an IChainable hands back the one shared DummyChainable, and the void methods do nothing.
 * DummyChainable returns itself from every composition call, so any chain the engine builds
 * through Context collapses to that single object and nothing is scheduled or shown.
 * WaitPlayerInput returns at once without calling back into the engine, so whatever drives
 * CoreEngine must call FeedPlayerInput itself for each move.
 */
using coregame.engine;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;

namespace coregame.cli
{
	public class CliRenderer : IRenderer
	{
		/// <summary>
		/// One instance is shared by every call. It keeps no state, so the same object can serve as
		/// the initial chain tail and as each step appended after it.
		/// </summary>
		readonly DummyChainable _dummy = new DummyChainable();

		public CliRenderer()
		{
		}

		public IChainable GetInitialChainable()
		{
			// Context.SetRenderer stores this as its first tail, so every later Context.Then
			// chains onto the dummy.
			return _dummy;
		}

		public void InitContext(Context ctx)
		{
		}

		public IChainable CompleteMission(bool success, System.Collections.Generic.List<string> moves)
		{
			return _dummy;
		}

		public IChainable ShowBuySkillDialog(SkillType skill, ICoreEngine engine)
		{
			return _dummy;
		}

		public IChainable SpawnField(Tile center, System.Collections.Generic.List<Skill> skills, int width, int height)
		{
			return _dummy;
		}

		public IChainable RemoveFog(Tile tile)
		{
			return _dummy;
		}

		public IChainable ShowMapObject(MapObject mapObject)
		{
			return _dummy;
		}

		public IChainable HideMapObject(MapObject mapObject)
		{
			return _dummy;
		}

		public IChainable UpdateMapObject(MapObject mapObject)
		{
			return _dummy;
		}

		public IChainable ShowReward(int typeId, Tile location)
		{
			return _dummy;
		}

		/// <summary>
		/// Returns without waiting or calling back, so a turn ends here and the caller must supply
		/// the next input through FeedPlayerInput.
		/// </summary>
		public IChainable WaitPlayerInput(ICoreEngine engine)
		{
			return _dummy;
		}

		public IChainable Zoom(bool @default)
		{
			return _dummy;
		}

		public IChainable InvalidHeroMove(Character hero, int x, int y)
		{
			return _dummy;
		}

		public IChainable HeroMove(Character hero, Tile destination)
		{
			return _dummy;
		}

		public IChainable CameraMove(int targetX, int targetY)
		{
			return _dummy;
		}

		public IChainable EnemyMove(Character enemy, Tile destination)
		{
			return _dummy;
		}

		public IChainable SkipFrames(int count)
		{
			return _dummy;
		}

		public IChainable Attack(Tile @from, Tile to, Damage damage, bool ranged)
		{
			return _dummy;
		}

		public IChainable UpdateSkillAmount(SkillType skill)
		{
			return _dummy;
		}

		public IChainable ShowTrap(Tile tile)
		{
			return _dummy;
		}

		public IChainable ShowDialog(string text)
		{
			return _dummy;
		}

		public IChainable ShowStoryDialog(string textKey, string npcAssetKey, bool left)
		{
			return _dummy;
		}

		public IChainable ShowEffect(UiEffect effect, Tile where)
		{
			return _dummy;
		}

		public IChainable Wait(double duration)
		{
			return _dummy;
		}

		public IChainable Empty()
		{
			return _dummy;
		}

		/// <summary>
		/// CoreEngine passes the statistics JSON here when a mission ends; this renderer discards
		/// it.
		/// </summary>
		public void Log(string value)
		{
		}

		public void Stat(string value)
		{
		}

		public void AllowComplete()
		{
		}
	}
}
