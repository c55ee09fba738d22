/*
 * Carries an error message and a stack trace. TouchYandex reports them through AppMetrica's error
 * call, then asks AppMetrica to send its buffered events right away.
 */
namespace system.stat.events.global
{
	public class ErrorStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private readonly string _error;
		private readonly string _stackTrace;
		private string _eventName = "Auth";

		public ErrorStatEvent(string error, string stackTrace)
		{
			_error = error;
			_stackTrace = stackTrace;
		}

		public void TouchYandex()
		{
			IYandexAppMetrica service = AppMetrica.Instance;
			service.ReportError(_error, _stackTrace);
			service.SendEventsBuffer();
		}
	}
}
