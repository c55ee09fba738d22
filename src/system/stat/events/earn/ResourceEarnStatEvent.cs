/*
 * Analytics event for a resource gain. TouchYandex reports "EarnResource" to AppMetrica with two
 * attributes, "resourceId" and "amount", both taken unchanged from the constructor.
 */
using System.Collections.Generic;

namespace system.stat.events.earn
{
	public class ResourceEarnStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "EarnResource";
		private readonly int _resourceId;
		private readonly int _amount;

		public ResourceEarnStatEvent(int resourceId, int amount)
		{
			_resourceId = resourceId;
			_amount = amount;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{
						{"resourceId", _resourceId},
						{"amount", _amount}
					});
		}
	}
}
