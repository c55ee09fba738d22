/*
 * Analytics event for a finished quest. TouchYandex reports "CompleteQuest" to AppMetrica with the
 * quest id under the "questId" key.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class QuestCompleteStatEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteQuest";
		private readonly int _questId;

		public QuestCompleteStatEvent(int questId)
		{
			_questId = questId;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"questId", _questId}});
		}
	}
}
