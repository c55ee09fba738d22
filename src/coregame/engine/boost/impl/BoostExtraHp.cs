/*
 * Defines an extra-HP boost whose integer amount is the first element of config params; the
 * duration comes from the base constructor.
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.boost.impl
{
	public class BoostExtraHp : Boost
	{
		public readonly int Value;

		public BoostExtraHp(JSONNode config) : base(config)
		{
			var arr = config["params"].AsArray;
			Value = arr[0].AsInt;
		}

		public override BoostType GetBoostType()
		{
			return BoostType.ExtraHp;
		}
	}
}
