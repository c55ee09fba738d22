/*
 * Moves a character and returns the renderer's EnemyMove animation. The position changes
 * immediately, before the animation plays.
 */
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;

namespace coregame.engine.action.impl
{
	public class MoveAction : Action
	{
		readonly Character _character;
		readonly Tile _destination;

		public MoveAction(Character character, Tile destination)
		{
			_character = character;
			_destination = destination;
		}

		public override IChainable Apply(Context ctx)
		{
			_character.MoveToLocation(_destination);
			return ctx.Renderer.EnemyMove(_character, _destination);
		}
	}
}
