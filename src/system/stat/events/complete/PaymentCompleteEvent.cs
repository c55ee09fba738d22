/*
 * Holds a lot id string and a double amount, and reports them to AppMetrica as a "CompletePayment"
 * event with lotId and amount parameters.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class PaymentCompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompletePayment";
		private readonly string _lotId;
		private readonly double _amount;

		public PaymentCompleteEvent(string lotId, double amount)
		{
			_lotId = lotId;
			_amount = amount;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"lotId", _lotId}, {"amount", _amount}});
		}
	}
}
