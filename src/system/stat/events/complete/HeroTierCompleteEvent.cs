/*
 * Holds a hero id and a tier, and reports them to AppMetrica as a "CompleteHeroTier" event with
 * heroId and tier parameters when dispatched.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class HeroTierCompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteHeroTier";
		private readonly int _heroId;
		private readonly int _tier;

		public HeroTierCompleteEvent(int heroId, int tier)
		{
			_heroId = heroId;
			_tier = tier;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"heroId", _heroId}, {"tier", _tier}});
		}
	}
}
