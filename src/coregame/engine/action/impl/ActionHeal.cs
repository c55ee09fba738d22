/*
 * Heals the hero by the configured value and returns a heal animation forked with the HP change.
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.action.impl
{
	public class ActionHeal : Action
	{
		public readonly int Value;

		public ActionHeal(JSONNode config)
		{
			Value = config["value"].AsInt;
		}

		public override IChainable Apply(Context ctx)
		{
			var before = ctx.Hero.Health;
			var chainable = ctx.Renderer.ShowEffect(new effect.SimpleEffect(effect.EffectType.Heal), ctx.Hero.Location)
				.Fork(ctx.Hero.IncreaseHp(Value, ctx));
			// Measured after IncreaseHp so the floating number shows the HP actually gained. If HP
			// did not rise, diff is 0 or less and no text is shown.
			var diff = ctx.Hero.Health - before;
			if (diff > 0) {
				chainable.Fork(ctx.Renderer.ShowEffect(new effect.HealTextEffect(diff), ctx.Hero.Location));
			}
			return chainable;
		}
	}
}
