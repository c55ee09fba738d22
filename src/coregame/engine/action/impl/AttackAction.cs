/*
 * Resolves one attack between two characters. It computes damage on the target's side, records
 * hero-related achievements, and returns the attack animation followed by the HP loss.
 */
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;

namespace coregame.engine.action.impl
{
	public class AttackAction : Action
	{
		readonly Character _attacker;
		readonly Character _target;

		public AttackAction(Character attacker, Character target)
		{
			_attacker = attacker;
			_target = target;
		}

		public override IChainable Apply(Context ctx)
		{
			var damage = _target.CalculateDamage(_attacker, ctx);
			// Achievements are recorded only when the hero is the attacker (attack, crit) or the
			// target (attacked, dodge). A hit between two non-hero characters adds none.
			if (_attacker.GetMapObjectType() == mapobject.MapObjectType.Hero) {
				ctx.StatisticsManager.AddAchivement("attack");
				if (damage.IsCrit) {
					ctx.StatisticsManager.AddAchivement("crit");
				}
			}
			if (_target.GetMapObjectType() == mapobject.MapObjectType.Hero) {
				ctx.StatisticsManager.AddAchivement("attacked");
				if (damage.IsDodge) {
					ctx.StatisticsManager.AddAchivement("dodge");
				}
			}
			// The same damage result goes to the renderer and is then applied to HP. The target's
			// HP drops only after the attack animation in the chain.
			return ctx.Renderer.Attack(_attacker.Location, _target.Location, damage, _attacker.IsRanged())
				.Then(_target.IncreaseHp(-damage.Value, ctx));
		}
	}
}
