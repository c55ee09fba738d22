/*
 * Holds a hero id and a level, and reports them to AppMetrica as a "CompleteHeroLevel" event with
 * heroId and level parameters when dispatched.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class HeroLevelCompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteHeroLevel";
		private readonly int _heroId;
		private readonly int _level;

		public HeroLevelCompleteEvent(int heroId, int level)
		{
			_heroId = heroId;
			_level = level;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"heroId", _heroId}, {"level", _level}});
		}
	}
}
