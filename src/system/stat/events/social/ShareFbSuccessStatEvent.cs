/*
 * Analytics event for a completed share. TouchYandex reports "ShareFbSuccess" to AppMetrica with
 * the window the share started from, under the "fromWindow" key.
 */
using System.Collections.Generic;

namespace system.stat.events.social
{
	public class ShareFbSuccessStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "ShareFbSuccess";
		private readonly string _fromWindow;

		public ShareFbSuccessStatEvent(string fromWindow)
		{
			_fromWindow = fromWindow;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"fromWindow", _fromWindow}});
		}
	}
}
