/*
 * Plays tutorial actions one at a time from a static queue, driven by the Ticker. Run and
 * RunActions shade the overlay and enqueue actions. The tick handler added by Init starts the head
 * action whenever the runner is free. Each action calls Ready when it is done, which frees the
 * runner. When the queue is empty, Ready also unshades and reports scenario completion. Init must
 * have been called before any queued action can start.
 */
using System;
using System.Collections.Generic;
using library.tutorialItem;
using library.tutorialItem.tutorialItem;
using library.tutorialItem.tutorialItemActions;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using system.stat;
using tutor.tag;
using ui.layout.windows.overlay;
using ui.managers;
using ui.scene;

namespace tutor.runner
{
    public static class Runner
    {
        private static readonly Queue<TutorialItemActionsMetagame> _actionQueue = new Queue<TutorialItemActionsMetagame>();
        private static bool _busy;
        private static int _scenarioId;
        private static int _statCounter;

        public static void Run(TutorialItemAfterMission tutorItem)
        {
            MOverlay.Shade();
            foreach (var ta in tutorItem.Actions)
            {
                _actionQueue.Enqueue(ta as TutorialItemActionsMetagame);
            }

            _scenarioId = tutorItem.ScenarioId;
            // Only Run sets a scenario. RunActions keeps the current id, which is 0 after a
            // completed scenario, so such actions send no step stats.
            _statCounter = 0;
        }
        public static void RunActions(List<TutorialItemActions> actions)
        {
            MOverlay.Shade();
            foreach (var ta in actions)
            {
                _actionQueue.Enqueue(ta as TutorialItemActionsMetagame);
            }
        }

        /// <summary>
        /// На этот метод вешают действие в качестве колбека 
        /// выполнения действия и который потом сообщает ранеру, 
        /// что можно запускать следующее действие
        /// </summary>
        public static void Ready()
        {
            _busy = false;
            if (_actionQueue.Count == 0)
            {
                MOverlay.Unshade();
                // Completion is reported once per scenario. Resetting the id to 0 stops step stats
                // until Run sets a new one.
                if (_scenarioId > 0)
                {
                    StatEvents.Global.TutorialCompleteEvent(_scenarioId);
                    _scenarioId = 0;
                }
            }
        }

        public static void Init()
        {
            Ticker.OnTick += () =>
            {
                if (_busy) return;
                if (_actionQueue.Count > 0)
                {
                    var action = _actionQueue.Peek();
                    // An action with a tag waits at the head of the queue, blocking all later
                    // ones, until a button with that tag is registered in TagStorage.
                    if (action.Tag.Length > 0 && !TagStorage.HasTag(action.Tag))
                    {
                        return;
                    }
                    new TutorAction(_actionQueue.Dequeue()).Execute();
                    StatAction(action);
                    _busy = true;
                }
            };
        }

        private static void StatAction(TutorialItemActions action)
        {
            if (_scenarioId <= 0) return;
            _statCounter++;
            // The counter grows for every reported step. In steps with keys "a" and "", the second
            // gets the key "i2".
            var sKey = action.SKey == string.Empty
                ? ("i" + _statCounter)
                : action.SKey;
            StatEvents.Global.TutorialEvent(_scenarioId, sKey, action.Type);
        }
    }
}
