/*
 * Tracks a quest's state code and progress from JSON, plus UI flags: collapsed, new and reward
 * markers. The state codes below are held in NumValue. The new marker starts from the not-new set
 * in local storage and is cleared by toggling. Only one quest stays expanded at a time.
 */
using library.item.libraryItem;
using state.checker;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
    public class SQuest : SBaseItem<LibraryItemQuest>
    {
        public const int NOT_YET_AVAILABLE = 0;
        public const int NEW = 1;
        public const int IN_PROGRESS = 2;
        public const int REWARD_READY = 3;
        public const int COMPLETED = 4;


        private static SQuest _expandedQuest;

        public readonly AVar<int> Progress = new AVar<int>(0);
        public readonly AVar<bool> Collapsed = new AVar<bool>(false);
        public readonly AVar<bool> ShowNewMarker = new AVar<bool>(false);
        public Prop<bool> ShowCompletedMarker;

        public SQuest(LibraryItemQuest libItem) : base(libItem)
        {
        }

        public bool IsAvailable()
        {
            var state = NumValue.Get();
            // True only for NEW, IN_PROGRESS and REWARD_READY (1 to 3).
            return state >= NEW && !(state > REWARD_READY);
        }

        /// <summary>
        /// _expandedQuest is shared by all quests: toggling a quest collapses the previously
        /// toggled one. It is recorded as current even when this toggle collapses it.
        /// </summary>
        public void ToggleCollapsed()
        {
            Collapsed.Set(!Collapsed.Get());
            ShowNewMarker.Set(false);
            system.storage.QuestManager.SetQuestNotNew(TypeId);
            if (_expandedQuest != null && _expandedQuest != this)
            {
                _expandedQuest.Collapsed.Set(true);
            }

            _expandedQuest = this;
        }

        public override void InitLibItem()
        {
            Collapsed.Set(true);
            ShowNewMarker.Set(!system.storage.LocalStorage.NotNewQuests.Contains(TypeId));
            // A collapsed quest with a reward ready shows the marker; expanding it hides the
            // marker.
            ShowCompletedMarker = AFunc<bool>.Of(Collapsed, NumValue, (collapsed, state) => collapsed && state == REWARD_READY);
        }

        public override void UpdateFromJson(JSONNode node)
        {
            Progress.Set(node["progress"].AsInt);
            NumValue.Set(node["state"].AsInt);
        }
    }
}
