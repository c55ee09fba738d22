/*
 * Defines a damage boost that reads its integer amount from config["value"] rather than from a
 * params array.
 */
using utils.SimpleJSON;

namespace coregame.engine.boost.impl
{
	public class BoostExtraDamage : Boost
	{
		public readonly int Value;

		public BoostExtraDamage(JSONNode config) : base(config)
		{
			Value = config["value"].AsInt;
		}

		public override BoostType GetBoostType()
		{
			return BoostType.ExtraDamage;
		}
	}
}
