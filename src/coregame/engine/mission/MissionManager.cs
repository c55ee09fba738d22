/*
 * Loads the level's missions from the config's entries array and passes each offered object type
 * to every unfinished mission. When an offer advances a mission, the new progress goes to the
 * statistics manager. When a mission finishes, a completion counter and the overall Status are
 * updated, so callers can read Status after each offer.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public class MissionManager
    {
        /// <summary>
        /// Number of missions seen becoming complete during offers; compared with Missions.Count to
        /// detect CompletedAll.
        /// </summary>
        private int _completedCount;

        public enum CompleteStatus
        {
            NotCompleted,
            CompletedMain,
            CompletedAll
        }

        public MissionManager(JSONNode config)
        {
            Status = CompleteStatus.NotCompleted;

            var entries = config["entries"].AsArray;
            foreach (JSONNode entry in entries)
            {
                Missions.Add(MissionEntryFactory.FromJson(entry));
            }
        }

        public CompleteStatus Status { get; private set; }

        public readonly List<MissionEntry> Missions = new List<MissionEntry>();

        public void Start()
        {
        }

        public bool OfferMissionObject(Context ctx, int typeId)
        {
            bool updated = false;
            foreach (MissionEntry entry in Missions)
            {
                // Finished missions are skipped, which also keeps a mission from being counted
                // twice in _completedCount.
                if (entry.IsComplete()) continue;

                bool entryUpdated = false;
                switch (entry.GetMissionType())
                {
                    case MissionType.Take:
                        TakeMission take = (TakeMission) entry;
                        entryUpdated = take.Offer(typeId);
                        break;
                    case MissionType.Kill:
                        KillMission kill = (KillMission) entry;
                        entryUpdated = kill.Offer(typeId);
                        break;
                }

                if (entryUpdated)
                {
                    ctx.StatisticsManager.UpdateMissionProgress(entry.Id, entry.Progress);
                }

                if (entry.IsComplete())
                {
                    _completedCount += 1;
                    if (entry.Main)
                    {
                        Status = CompleteStatus.CompletedMain;
                    }

                    // Checked after the main flag, so finishing the last mission leaves
                    // CompletedAll even when that mission is the main one.
                    if (_completedCount == Missions.Count)
                    {
                        Status = CompleteStatus.CompletedAll;
                    }
                }

                updated |= entryUpdated;
            }

            return updated;
        }
    }
}
