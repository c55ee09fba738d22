/*
 * Analytics event whose name is chosen by the caller. TouchYandex reports it with no attributes,
 * then asks AppMetrica to send its buffered events immediately.
 */
namespace system.stat.events.global
{
	public class NamedStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private readonly string _eventName;
		private readonly string _error;
		private readonly string _stackTrace;

		public NamedStatEvent(string eventName)
		{
			_eventName = eventName;
		}

		public void TouchYandex()
		{
			IYandexAppMetrica service = AppMetrica.Instance;
			AppMetrica.Instance.ReportEvent(_eventName);
			service.SendEventsBuffer();
		}
	}
}
