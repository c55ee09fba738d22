/*
 * Mirrors a stage's unlocked flag from server JSON into NumValue as an integer.
 */
using library.item.libraryItem;
using utils.SimpleJSON;

namespace state.items
{
    public class SStage : SBaseItem<LibraryItemStage>
    {
        public SStage(LibraryItemStage libItem) : base(libItem)
        {
        }
        
        public override void UpdateFromJson(JSONNode node)
        {
            NumValue.Set(node["unlocked"].AsInt);
        }
    }
}
