/*
 * Parameterless analytics event that TouchYandex reports to AppMetrica as "CompleteTeamLevel5",
 * with no attributes attached.
 */
namespace system.stat.events.complete
{
	public class TeamLevel5CompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteTeamLevel5";
		private readonly int _level;

		public TeamLevel5CompleteEvent()
		{
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName);
		}
	}
}
