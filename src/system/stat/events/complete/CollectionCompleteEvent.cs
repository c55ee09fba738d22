/*
 * Holds a collection id and a level, and reports them to AppMetrica as a "CompleteCollection"
 * event with collectionId and level parameters when DStat.TouchEvent dispatches it.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class CollectionCompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteCollection";
		private readonly int _collectionId;
		private readonly int _level;

		public CollectionCompleteEvent(int collectionId, int level)
		{
			_collectionId = collectionId;
			_level = level;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"collectionId", _collectionId}, {"level", _level}});
		}
	}
}
