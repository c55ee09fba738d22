/*
 * Clears fog in a square around a tile and reveals the objects standing there, with every reveal
 * forked onto one returned chainable.
 */
using coregame.engine;
using coregame.engine.ctx;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using utils.SimpleJSON;

namespace coregame.engine.action.impl
{
	public class ActionOpenMap : Action
	{
		readonly Tile _location;
		readonly int _radius;

		/// <summary>
		/// This config form leaves _location null, so Apply centres on the hero's current tile.
		/// </summary>
		public ActionOpenMap(JSONNode config)
		{
			_radius = config["radius"].AsInt;
		}

		public ActionOpenMap(int radius, Tile location)
		{
			_radius = radius;
			_location = location;
		}

		public override IChainable Apply(Context ctx)
		{
			// The centre falls back to the hero when no location was given. For example,
			// CoreEngine.Start passes radius 1 and null to reveal the hero's surroundings.
			var tiles = ctx.PathFinder.GetTilesInSquare(_location ?? ctx.Hero.Location, _radius);
			IChainable actionChainable = ctx.Renderer.Empty();
			foreach (var tile in tiles) {
				// Tiles already clear are skipped, so the remove_fog achievement and the reveal
				// animations count only newly opened tiles.
				if (!tile.FogOfWar) {
					continue;
				}
				ctx.StatisticsManager.AddAchivement("remove_fog");
				tile.RemoveFogOfWar();
				actionChainable.Fork(ctx.Renderer.RemoveFog(tile));
				// Traps stay hidden when the fog lifts; every other object on the tile is shown.
				foreach (MapObject mapObject in tile.MapObjects.FilterNotTypes<Trap>()) {
					actionChainable.Fork(mapObject.Show(ctx));
				}
			}

			return actionChainable;
		}
	}
}
