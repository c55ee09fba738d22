/*
 * Defines a boost whose double percentage comes from the first element of config params, with the
 * duration read by the base class.
 */
using utils.SimpleJSON;

namespace coregame.engine.boost.impl
{
	public class BoostExtraAntiCritPercent : Boost
	{
		public readonly double Value;
		
		public BoostExtraAntiCritPercent(JSONNode config) : base(config)
		{
			var arr = config["params"].AsArray;
			Value = arr[0].AsDouble;
		}

		public override BoostType GetBoostType()
		{
			return BoostType.ExtraAntiCritPercent;
		}
	}
}
