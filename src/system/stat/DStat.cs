/*
 * Sends analytics events and batches user-profile numbers for AppMetrica. TouchEvent passes an
 * event to each reporting interface it implements. Profile keeps the latest value per field and
 * sends them all as one profile report on flush, but only once StartWatching has run. Misc turns
 * resource ids into profile field names.
 */
using System.Collections.Generic;
using System.Linq;
using state;

namespace system.stat
{
	public static class DStat
	{
		public static void TouchEvent(BasicEvent statEvent)
		{
			// An event that implements both interfaces is reported to both, Yandex first.
			var yandexEvent = statEvent as IYandexStatEvent;
			if (yandexEvent != null)
			{
				yandexEvent.TouchYandex();
			}

			var unityEvent = statEvent as IUnityStatEvent;
			if (unityEvent != null)
			{
				unityEvent.TouchUnity();
			}
		}

		public static class Profile
		{
			private static readonly Dictionary<string, double> Changes = new Dictionary<string, double>();
			private static bool _watching;

			public static void StartWatching()
			{
				_watching = true;
			}

			public static void ChangeProfileValues(string field, double value)
			{
				Changes[field] = value;
			}

			public static void FlushProfileChanges()
			{
				// Values set before StartWatching are not dropped. They stay in Changes and go out
				// on the first flush after it.
				if (!_watching || Changes.Count == 0)
				{
					return;
				}

				var list = Changes
					.Select(change => YandexAppMetricaAttribute.CustomNumber(change.Key).WithValue(change.Value))
					.ToList();
				var profile = new YandexAppMetricaUserProfile();
				profile.ApplyFromArray(list);
				AppMetrica.Instance.ReportUserProfile(profile);
				Changes.Clear();
			}
		}

		public static class Misc
		{
			public static string GetFieldFromResourceId(int resourceId)
			{
				switch (resourceId)
				{
					case PermanentId.IdGem:
						return "rubies";
					case PermanentId.IdGold:
						return "gold";
					case PermanentId.IdPlayerLevel:
						return "userLevel";
					// Other ids get a generated name, e.g. 42 gives "resource42".
					default:
						return "resource" + resourceId;
				}
			}
		}
	}
}
