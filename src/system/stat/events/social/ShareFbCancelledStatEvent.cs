/*
 * Analytics event for a cancelled share. TouchYandex reports "ShareFbCancelled" to AppMetrica with
 * the window the share started from, under the "fromWindow" key.
 */
using System.Collections.Generic;

namespace system.stat.events.social
{
	public class ShareFbCancelledStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "ShareFbCancelled";
		private readonly string _fromWindow;

		public ShareFbCancelledStatEvent(string fromWindow)
		{
			_fromWindow = fromWindow;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"fromWindow", _fromWindow}});
		}
	}
}
