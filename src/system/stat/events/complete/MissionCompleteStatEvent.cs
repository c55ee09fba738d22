/*
 * Holds a mission id and a win flag, and reports them to AppMetrica as a "CompleteMission" event
 * with missionId and a boolean win parameter.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class MissionCompleteStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteMission";
		private readonly int _missionId;
		private readonly bool _win;

		public MissionCompleteStatEvent(int missionId, bool win)
		{
			_missionId = missionId;
			_win = win;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"missionId", _missionId}, {"win", _win}});
		}
	}
}
