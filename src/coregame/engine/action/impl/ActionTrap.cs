/*
 * Damages the hero by the configured amount by passing the negated value to IncreaseHp. An
 * explosion then plays at the hero's tile after the HP change.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.support;
using utils.SimpleJSON;

namespace coregame.engine.action.impl
{
	public class ActionTrap : Action
	{
		readonly int _damage;

		public ActionTrap(JSONNode config)
		{
			_damage = config["damage"].AsInt;
		}

		public override IChainable Apply(Context ctx)
		{
			return ctx.Renderer.Empty()
				.Fork(ctx.Hero.IncreaseHp(-_damage, ctx))
				.Then(ctx.Renderer.ShowEffect(
					new SimpleEffect(EffectType.Explosion), ctx.Hero.Location)
				);
		}
	}
}
