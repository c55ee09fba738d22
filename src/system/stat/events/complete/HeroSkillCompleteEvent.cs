/*
 * Holds a skill id and a level, and reports them to AppMetrica as a "CompleteHeroSkill" event with
 * skillId and level parameters when dispatched.
 */
using System.Collections.Generic;

namespace system.stat.events.complete
{
	public class HeroSkillCompleteEvent : BasicEvent, system.stat.IYandexStatEvent
	{
		private const string EventName = "CompleteHeroSkill";
		private readonly int _skillId;
		private readonly int _level;

		public HeroSkillCompleteEvent(int skillId, int level)
		{
			_skillId = skillId;
			_level = level;
		}

		public void TouchYandex()
		{
			AppMetrica.Instance.ReportEvent(EventName, new Dictionary<string, object>{{"skillId", _skillId}, {"level", _level}});
		}
	}
}
