/*
 * Defines a crit-chance boost whose integer percentage comes from the first params element and
 * whose duration comes from config["duration"].
 */
using utils.SimpleJSON;

namespace coregame.engine.boost.impl
{
	public class BoostExtraCritPercent : Boost
	{
		public readonly int Value;

		public BoostExtraCritPercent(JSONNode config) : base(config)
		{
			var arr = config["params"].AsArray;
			Value = arr[0].AsInt;
		}

		public override BoostType GetBoostType()
		{
			return BoostType.ExtraCritPercent;
		}
	}
}
