/*
 * Static entry points for analytics. Each method builds one event object from its arguments and
 * hands it to DStat.TouchEvent. The methods are grouped by nested classes for global, window,
 * social and completion events. Building the auth, registration and state-loaded events also calls
 * DStat.Profile.StartWatching, so that call happens as soon as the matching method here runs.
 */
using System.Collections.Generic;
using system.stat.events.complete;
using system.stat.events.earn;
using system.stat.events.global;
using system.stat.events.show;
using system.stat.events.social;

namespace system.stat
{
	public static class StatEvents
	{
		public static void Error(string errorMessage, string stackTrace = "")
		{
			DStat.TouchEvent(new ErrorStatEvent(errorMessage, stackTrace));
		}

		public static class Global
		{
			public static void Auth()
			{
				DStat.TouchEvent(new AuthStatEvent());
			}

			public static void Registration()
			{
				DStat.TouchEvent(new RegistrationStatEvent());
			}

			public static void StateLoaded(string state, int ms)
			{
				DStat.TouchEvent(new StateLoadedEvent(state, ms));
			}

			public static void TutorialEvent(int scenarioId, string sKey, string type)
			{
				DStat.TouchEvent(new TutorActionEvent(scenarioId, sKey, type));
			}

			public static void TutorialCompleteEvent(int scenarioId)
			{
				// Completion is reported as a tutorial action with key "-" and type "complete", so
				// it shares the TutorialAction event name with ordinary steps.
				DStat.TouchEvent(new TutorActionEvent(scenarioId, "-", "complete"));
			}

			public static void AuthFailed()
			{
				DStat.TouchEvent(new NamedStatEvent("AuthFailed"));
			}

			public static void RegistrationFailed()
			{
				DStat.TouchEvent(new NamedStatEvent("RegistrationFailed"));
			}
		}

		public static class Show
		{
			public static void Window(string windowName)
			{
				DStat.TouchEvent(new ShowWindowStatEvent(windowName));
			}

			/// <summary>
			/// The event keeps the caller's own dictionary and writes a "name" entry into it, so
			/// the caller's dictionary is changed.
			/// </summary>
			public static void Window(string windowName, Dictionary<string, object> _params)
			{
				DStat.TouchEvent(new ShowWindowStatEvent(windowName, _params));
			}
		}

		public static class Social
		{
			public static void ShareFbShow(string fromWindow)
			{
				DStat.TouchEvent(new ShareFbShowStatEvent(fromWindow));
			}

			public static void ShareFbSuccess(string fromWindow)
			{
				DStat.TouchEvent(new ShareFbSuccessStatEvent(fromWindow));
			}

			public static void ShareFbCancelled(string fromWindow)
			{
				DStat.TouchEvent(new ShareFbCancelledStatEvent(fromWindow));
			}
		}

		public static class Complete
		{
			public static void Quest(int questId)
			{
				DStat.TouchEvent(new QuestCompleteStatEvent(questId));
			}

			public static void HeroLevel(int heroId, int level)
			{
				DStat.TouchEvent(new HeroLevelCompleteEvent(heroId, level));
			}

			public static void HeroTier(int heroId, int tier)
			{
				DStat.TouchEvent(new HeroTierCompleteEvent(heroId, tier));
			}

			public static void HeroSkill(int skillId, int level)
			{
				DStat.TouchEvent(new HeroSkillCompleteEvent(skillId, level));
			}

			public static void TeamLevel(int level)
			{
				DStat.TouchEvent(new TeamLevelCompleteEvent(level));
				// Level 5 sends two events: the generic CompleteTeamLevel with level 5, then the
				// parameterless CompleteTeamLevel5.
				if(level == 5){
					DStat.TouchEvent(new TeamLevel5CompleteEvent());
				}
			}

			public static void Collection(int collectionId, int level)
			{
				DStat.TouchEvent(new CollectionCompleteEvent(collectionId, level));
			}

			public static void Mission(int missionId, bool win)
			{
				DStat.TouchEvent(new MissionCompleteStatEvent(missionId, win));
			}

			/// <summary>
			/// amount defaults to 0 when the caller has no sum to give.
			/// </summary>
			public static void Payment(string lotId, double amount = 0)
			{
				DStat.TouchEvent(new PaymentCompleteEvent(lotId, amount));
			}
		}
	}
}
