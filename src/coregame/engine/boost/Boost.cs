/*
 * Represents a timed status effect. UseBoost is the per-turn tick: it decrements Duration, appends
 * any action from DoBoostAction to the Context chain, and returns true when the count reaches
 * zero. FromJson builds stat boosts from config["bonusType"].
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.boost
{
	public abstract class Boost
	{
		protected Boost(JSONNode config) : this(config["duration"].AsInt)
		{
		}

		protected Boost(int duration)
		{
			Duration = duration;
		}

		public int Duration { get; private set; }

		public abstract BoostType GetBoostType();

		public bool UseBoost(Context ctx)
		{
			// A Duration of -1 marks a permanent boost: it never ticks, never runs its action and
			// never reports expiry.
			if (Duration == -1) {
				return false;
			}
			Duration--;
			var boostAction = DoBoostAction(ctx);
			if (boostAction != null) {
				ctx.Then(boostAction);
			}
			// For example, duration 2 runs its action on two ticks and reports expiry on the
			// second. A duration of 0 drops to -1 and is then treated as permanent.
			return Duration == 0;
		}

		public virtual IChainable DoBoostAction(Context ctx)
		{
			return null;
		}

		public static Boost FromJson(JSONNode config) {
			var bonusType = config["bonusType"].Value;
			switch (bonusType) {
				case "health":
					return new impl.BoostExtraHp(config);
				
				case "armor":
					return new impl.BoostExtraArmor(config);
				case "critPercent":
					return new impl.BoostExtraCritPercent(config);

				case "antiCritPercent":
					return new impl.BoostExtraAntiCritPercent(config);
			}
			// Any other bonusType throws. BoostExtraDamage, BoostFire and BoostStun are not
			// created here.
			throw new System.InvalidOperationException("Unknown boost type : " + bonusType + " / " + config);
		}
	}
}
