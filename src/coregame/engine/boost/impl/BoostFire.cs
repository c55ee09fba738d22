/*
 * Applies a burn that hurts its target by a fixed amount on each tick except the first.
 */
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using JetBrains.Annotations;

namespace coregame.engine.boost.impl
{
	public class BoostFire : Boost
	{
		readonly int _damage;
		readonly Character _target;
		bool _firstMove = true;

		public BoostFire(int duration, int damage, Character target) : base(duration)
		{
			_damage = damage;
			_target = target;
		}

		public override BoostType GetBoostType()
		{
			return BoostType.Fire;
		}

		[CanBeNull]
		public override IChainable DoBoostAction(Context ctx)
		{
			// The first tick does nothing, so a duration of 3 burns on only two ticks.
			if (_firstMove) {
				_firstMove = false;
				return null;
			}
			return DoBurn(ctx);
		}

		/// <summary>
		/// Deals one burn directly without touching the tick counter or the first-move flag.
		/// </summary>
		public IChainable DoBurn(Context ctx)
		{
			return _target.IncreaseHp(-_damage, ctx);
		}
	}
}
