/*
 * Analytics event for a new account. Building it starts DStat profile watching. TouchYandex sends
 * a user profile to AppMetrica before the "Registration" event.
 */
using System.Collections.Generic;
using system.storage;

namespace system.stat.events.global
{
	public class RegistrationStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "Registration";

		public RegistrationStatEvent()
		{
			DStat.Profile.StartWatching();
		}

		public void TouchYandex()
		{
			var yandexAppMetrica = AppMetrica.Instance;
			// The profile carries the stored user id, which is "0" in LocalStorage when none has
			// been set, and a userLevel fixed at 1.
			var list = new List<YandexAppMetricaUserProfileUpdate>{
				YandexAppMetricaAttribute.CustomString("userId")
					.WithValue(LocalStorage.UserId),
				YandexAppMetricaAttribute.CustomNumber("userLevel")
					.WithValue(1)
			};
			var profile = new YandexAppMetricaUserProfile();
			profile.ApplyFromArray(list);
			yandexAppMetrica.ReportUserProfile(profile);
			yandexAppMetrica.ReportEvent(EventName);
		}
	}
}
