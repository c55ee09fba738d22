/*
 * Defines an armor boost whose integer amount is the first element of config params, with the
 * duration read by the base class.
 */
using utils.SimpleJSON;

namespace coregame.engine.boost.impl
{
	public class BoostExtraArmor : Boost
	{
		public readonly int Value;
		
		public BoostExtraArmor(JSONNode config) : base(config)
		{
			var arr = config["params"].AsArray;
			Value = arr[0].AsInt;
		}

		public override BoostType GetBoostType()
		{
			return BoostType.ExtraArmor;
		}
	}
}
