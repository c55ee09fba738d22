/*
 * Defines a stun boost that has only a duration and no per-tick action.
 */
namespace coregame.engine.boost.impl
{
	public class BoostStun : Boost
	{
		public BoostStun(int duration) : base(duration)
		{
		}

		public override BoostType GetBoostType()
		{
			return BoostType.Stun;
		}
	}
}
