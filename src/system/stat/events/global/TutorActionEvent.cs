/*
 * Analytics event for one tutorial step. TouchYandex reports "TutorialAction" with scenarioId,
 * sKey and type, and TouchUnity does nothing. Runner reports each executed step through it, and
 * StatEvents reports scenario completion through it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace system.stat.events.global
{
	public class TutorActionEvent : BasicEvent, system.stat.IYandexStatEvent, system.stat.IUnityStatEvent
	{
		private readonly int _scenarioId;
		private readonly string _sKey;
		private readonly string _type;
		private const string EventName = "TutorialAction";

		public TutorActionEvent(int scenarioId, string sKey, string type)
		{
			_scenarioId = scenarioId;
			_sKey = sKey;
			_type = type;
			// Every step is logged to the Unity console when the event is built, before any report
			// is sent.
			Debug.Log("TutorAction: " + scenarioId + "/" + _sKey + "/" + _type);
		}

		public void TouchYandex()
		{
			var parameters = new Dictionary<string, object>();
			parameters.Add ("scenarioId", _scenarioId);
			parameters.Add ("sKey", _sKey);
			parameters.Add ("type", _type);
			AppMetrica.Instance.ReportEvent(EventName, parameters);
		}

		public void TouchUnity()
		{
		}
	}
}
