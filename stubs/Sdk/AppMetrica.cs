// Stand-in for the AppMetrica analytics SDK (global namespace): the AppMetrica MonoBehaviour, IYandexAppMetrica and
// the user profile types. Nothing is sent anywhere: AppMetrica.Instance keeps every report it gets in the public
// list AppMetrica.Reports, for tests to read, and writes it to the console. An event keeps its name and parameters; an error its condition as the
// name and {"stackTrace": ...} as parameters; a user profile its attributes as parameters (name null).
// RequestAppMetricaDeviceID answers at once with the id "stand-in-device" and no error.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IYandexAppMetrica
{
	void SetStatisticsSending(bool enabled);

	void RequestAppMetricaDeviceID(Action<string, string> action);

	void ReportEvent(string message);

	void ReportEvent(string message, Dictionary<string, object> parameters);

	void ReportError(string condition, string stackTrace);

	void SendEventsBuffer();

	void ReportUserProfile(YandexAppMetricaUserProfile profile);
}

public class AppMetricaReport
{
	public string Kind;
	public string Name;
	public Dictionary<string, object> Parameters;
}

public class AppMetrica : MonoBehaviour
{
	public static readonly List<AppMetricaReport> Reports = new List<AppMetricaReport>();

	public static IYandexAppMetrica Instance { get; } = new Reporter();

	class Reporter : IYandexAppMetrica
	{
		public void SetStatisticsSending(bool enabled)
		{
		}

		public void RequestAppMetricaDeviceID(Action<string, string> action)
		{
			action("stand-in-device", null);
		}

		public void ReportEvent(string message)
		{
			ReportEvent(message, new Dictionary<string, object>());
		}

		public void ReportEvent(string message, Dictionary<string, object> parameters)
		{
			Keep(new AppMetricaReport { Kind = "event", Name = message, Parameters = new Dictionary<string, object>(parameters) });
		}

		public void ReportError(string condition, string stackTrace)
		{
			var parameters = new Dictionary<string, object> { { "stackTrace", stackTrace } };
			Keep(new AppMetricaReport { Kind = "error", Name = condition, Parameters = parameters });
		}

		static void Keep(AppMetricaReport report)
		{
			Reports.Add(report);
			Console.WriteLine("AppMetrica: " + report.Kind + " " + report.Name + " "
				+ string.Join(", ", report.Parameters.Select(p => p.Key + "=" + p.Value)));
		}

		public void SendEventsBuffer()
		{
		}

		public void ReportUserProfile(YandexAppMetricaUserProfile profile)
		{
			var parameters = new Dictionary<string, object>();
			foreach (var update in profile.Updates) {
				parameters[update.Key] = update.Value;
			}
			Keep(new AppMetricaReport { Kind = "profile", Parameters = parameters });
		}
	}
}

public class YandexAppMetricaUserProfileUpdate
{
	internal YandexAppMetricaUserProfileUpdate(string key, object value)
	{
		Key = key;
		Value = value;
	}

	public string Key { get; private set; }

	public object Value { get; private set; }
}

public class YandexAppMetricaUserProfile
{
	internal readonly List<YandexAppMetricaUserProfileUpdate> Updates = new List<YandexAppMetricaUserProfileUpdate>();

	public YandexAppMetricaUserProfile ApplyFromArray(List<YandexAppMetricaUserProfileUpdate> updates)
	{
		Updates.AddRange(updates);
		return this;
	}
}

public static class YandexAppMetricaAttribute
{
	public static YandexAppMetricaStringAttribute CustomString(string key)
	{
		return new YandexAppMetricaStringAttribute(key);
	}

	public static YandexAppMetricaNumberAttribute CustomNumber(string key)
	{
		return new YandexAppMetricaNumberAttribute(key);
	}
}

public class YandexAppMetricaStringAttribute
{
	readonly string _key;

	internal YandexAppMetricaStringAttribute(string key)
	{
		_key = key;
	}

	public YandexAppMetricaUserProfileUpdate WithValue(string value)
	{
		return new YandexAppMetricaUserProfileUpdate(_key, value);
	}
}

public class YandexAppMetricaNumberAttribute
{
	readonly string _key;

	internal YandexAppMetricaNumberAttribute(string key)
	{
		_key = key;
	}

	public YandexAppMetricaUserProfileUpdate WithValue(double value)
	{
		return new YandexAppMetricaUserProfileUpdate(_key, value);
	}
}
