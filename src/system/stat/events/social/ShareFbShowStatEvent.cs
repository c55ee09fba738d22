/*
 * Analytics event for the share prompt being shown. TouchYandex reports "ShareFbShow" to
 * AppMetrica with the window it was opened from, under the "fromWindow" key.
 */
using System.Collections.Generic;

namespace system.stat.events.social
{
	public class ShareFbShowStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "ShareFbShow";
		private readonly string _fromWindow;

		public ShareFbShowStatEvent(string fromWindow)
		{
			_fromWindow = fromWindow;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"fromWindow", _fromWindow}});
		}
	}
}
