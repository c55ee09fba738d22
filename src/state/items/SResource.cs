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
            if (TypeId == 6)
            {
                NumValue.Set(1);
            }
        }

        public override void UpdateFromJson(JSONNode node)
        {
            var curValue = NumValue.Get();
            NumValue.Set(node["amount"].AsInt);
            var added = NumValue.Get();
            if (TypeId == 3)
            {
                DStat.Profile.ChangeProfileValues(DStat.Misc.GetFieldFromResourceId(TypeId), added);
            }
            if (TypeId == 6)
            {
                DStat.Profile.ChangeProfileValues(DStat.Misc.GetFieldFromResourceId(TypeId), added);
                if (added != curValue)
                {
                    StatEvents.Complete.TeamLevel(added);
                }
            }
            if (TypeId == 2)
            {
                DStat.Profile.ChangeProfileValues(DStat.Misc.GetFieldFromResourceId(TypeId), added);
            }
        }

        public override ItemLocation WhereToGet(RejectEntry requirement)
        {
            List<SMission> inWhichMissions;
            if (TypeId == 6 || TypeId == 16 || TypeId == 3) 
            {
                    inWhichMissions = MissionFinder.FindRelevantMissions(1, 3);
            }
            else
            {
                inWhichMissions = MissionFinder.FindRelevantMissionsWithClosed(TypeId, 3);
            }
            return inWhichMissions.Count == 0 ? ItemLocation.Nowhere : new InMission(inWhichMissions);
        }
    }
}
