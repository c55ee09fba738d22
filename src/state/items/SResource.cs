/*
 * Holds a resource amount from JSON. For gold, gem and player level it pushes the new value into
 * the statistics profile, and a player level change also sends a team-level event. WhereToGet
 * points to up to three missions that grant the resource.
 */
using System.Collections.Generic;
using library.item.libraryItem;
using state.reject;
using state.wheretoget;
using system.stat;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
    public class SResource : SBaseItem<LibraryItemResource>
    {
        public SResource(LibraryItemResource libItem) : base(libItem)
        {
            // The player level reads 1 before any server data arrives.
            if (TypeId == PermanentId.IdPlayerLevel)
            {
                NumValue.Set(1);
            }
        }

        public override void UpdateFromJson(JSONNode node)
        {
            var curValue = NumValue.Get();
            NumValue.Set(node["amount"].AsInt);
            var newValue = NumValue.Get();
            if (TypeId == PermanentId.IdGold)
            {
                DStat.Profile.ChangeProfileValues(DStat.Misc.GetFieldFromResourceId(TypeId), newValue);
            }
            // Only the player level sends an event, and only on a change; gold and gem just update
            // the profile.
            if (TypeId == PermanentId.IdPlayerLevel)
            {
                DStat.Profile.ChangeProfileValues(DStat.Misc.GetFieldFromResourceId(TypeId), newValue);
                if (newValue != curValue)
                {
                    StatEvents.Complete.TeamLevel(newValue);
                }
            }
            if (TypeId == PermanentId.IdGem)
            {
                DStat.Profile.ChangeProfileValues(DStat.Misc.GetFieldFromResourceId(TypeId), newValue);
            }
        }

        public override ItemLocation WhereToGet(RejectEntry requirement)
        {
            List<SMission> inWhichMissions;
            // Player level, team XP and gold are all looked up through missions that give
            // experience; other resources use the variant that also covers closed missions.
            if (TypeId == PermanentId.IdPlayerLevel || TypeId == PermanentId.TeamXp || TypeId == PermanentId.IdGold) 
            {
                    inWhichMissions = MissionFinder.FindRelevantMissions(PermanentId.IdExperience, 3);
            }
            else
            {
                inWhichMissions = MissionFinder.FindRelevantMissionsWithClosed(TypeId, 3);
            }
            // With no matching mission, the result is ItemLocation.Nowhere.
            return inWhichMissions.Count == 0 ? ItemLocation.Nowhere : new InMission(inWhichMissions);
        }
    }
}
