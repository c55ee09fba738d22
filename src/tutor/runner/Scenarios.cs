/*
 * Holds the tutorial items from library data, split by trigger type, and starts them on game
 * events. Register sorts the items, then calls Runner.Init. FirstRun and CompleteMission pass
 * actions to Runner. RegisterMissionTutorials hands matching in-mission items to a view's handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.tutorialItem;
using library.tutorialItem.tutorialItem;
using library.tutorialItem.tutorialItemActions;
using system.stat;

namespace tutor.runner
{
    public static class Scenarios
    {
        private static List<TutorialItemActions> FirstRunActions;
        private static List<TutorialItemInMission> MissionItems = new List<TutorialItemInMission>();
        private static List<TutorialItemAfterMission> AfterMissionItems = new List<TutorialItemAfterMission>();

        public static void Register(List<TutorialItem> tutor)
        {
            foreach (var t in tutor)
            {
                switch (t.GetTutorialItemType())
                {
                    case TutorialItemType.FirstRun:
                        // Only one first-run list is kept, so a later FirstRun item replaces an
                        // earlier one.
                        FirstRunActions = t.Actions;
                        break;
                    case TutorialItemType.InMission:
                        MissionItems.Add(t as TutorialItemInMission);
                        break;
                    case TutorialItemType.AfterMission:
                        AfterMissionItems.Add(t as TutorialItemAfterMission);
                        break;
                    default:
                        // An unknown type stops registration. Items before it stay registered, and
                        // Runner.Init is not called.
                        throw new ArgumentOutOfRangeException();
                }
            }

            Runner.Init();
        }

        /// <summary>
        /// Регистрирует небольшое обучение, в ходе которого
        /// требуется выполнить одно обучающее действие.
        /// Привязано к вьюхе, скорее ViewModel
        /// </summary>
        /// <param name="missionId">Id обучающего миссионного действия, которое будет ожидать загрузки</param>
        /// <param name="handler">Обработчик, которому выполняться</param>
        public static void RegisterMissionTutorials(int missionId, Action<TutorialItemInMission> handler)
        {
            // Calls the handler synchronously once for each item whose trigger mission matches.
            // That may be never or more than once.
            foreach (var t in MissionItems)
            {
                if (t.Trigger.MissionId == missionId)
                {
                    handler(t);
                }
            }
        }

        public static void FirstRun()
        {
            // Does nothing when no first-run item was registered.
            if (FirstRunActions != null)
                Runner.RunActions(FirstRunActions);
        }

        public static void CompleteMission(int id)
        {
            UnityEngine.Debug.Log("Complete mission " + id);
            // Only the first matching after-mission item runs. The first-run actions are used for
            // mission 5 only when it has no such item.
            var obj = AfterMissionItems.FirstOrDefault(e => e.Trigger.MissionId == id);
            if (obj != null)
            {
                Runner.Run(obj);
            }
            else if (id == 5)
            {
                FirstRun();
            }
        }
    }
}
