/*
 * Moves the hero to a tile at once, fires the tile-step dialogue trigger, and returns the move
 * animation followed by the tile-step sequence from the KinoManager.
 */
using coregame.engine;
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;

namespace coregame.engine.action.impl
{
	public class ActionHeroMove : Action
	{
		readonly Tile _destination;
		readonly Hero _hero;

		public ActionHeroMove(Hero hero, Tile destination)
		{
			_hero = hero;
			_destination = destination;
		}

		public override IChainable Apply(Context ctx)
		{
			// State changes before the renderer call, so the trigger and any later logic already
			// see the hero at the destination.
			_hero.MoveToLocation(_destination);
			ctx.DialogueManager.TriggerTileStep(_destination.X, _destination.Y, ctx);
			return ctx.Renderer.HeroMove(_hero, _destination).Then(ctx.KinoManager.OnTileStep(_destination, ctx));
		}
	}
}
