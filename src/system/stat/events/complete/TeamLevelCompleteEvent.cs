/*
 * Analytics event for reaching a team level. TouchYandex reports "CompleteTeamLevel" to AppMetrica
 * with the level under the "level" key.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class TeamLevelCompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteTeamLevel";
		private readonly int _level;

		public TeamLevelCompleteEvent(int level)
		{
			_level = level;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"level", _level}});
		}
	}
}
