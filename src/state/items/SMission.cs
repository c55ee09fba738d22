/*
 * Reports whether a mission can be played, from its completed flag and its library requirements.
 */
using library.item.libraryItem;
using state.checker;
using utils.SimpleJSON;

namespace state.items
{
    public class SMission : SBaseItem<LibraryItemMission>
    {
        public SMission(LibraryItemMission libItem) : base(libItem)
        {
        }

        public override void UpdateFromJson(JSONNode node)
        {
            NumValue.Set(node["completed"].AsInt);
        }

        public bool IsAvailable()
        {
            // Mission 8 ignores requirements and completion and is available only while the player
            // level is exactly 1.
            if (TypeId == 8)
            {
                return GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get() == 1;
            }

            var completed = NumValue.Get() == 1;
            var ok = ReqChecker.CheckOk(LibItem.Requirements);
            var repeatable = LibItem.Repeatable == 1;
            // A completed mission stays available only if it is repeatable.
            return ok && (!completed || repeatable);
        }
    }
}
