/*
 * Quest-completion variant of AhoyUpgrade. It lists the quest's library rewards, hides the
 * "available now" header, and runs an action supplied by the caller from OnClose.
 */
using System.Collections.Generic;
using System.Linq;
using library.rangedReward;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using utils.lang;

using SI = state.items;
using L = system.localization.L;
namespace ui.layout.windows.ahoy
{
    public class AhoyQuestCompleted : AhoyUpgrade
    {
        private readonly SI.SQuest _quest;
        private readonly System.Action _handler;

        
        public AhoyQuestCompleted(SI.SQuest quest, System.Action handler)
        {
            _quest = quest;
            _handler = handler;
        }

        protected override L Title() => L.Wnd.Title.Ahoy.Quest;
        
        
        protected override XObj TapeValue() => X.HDiv(width: U.Content, spacing: 8, alignment: Anchor.Middle)
            .NestedInMulti(Txt.AhoyYellow(L.Wnd.Ahoy.Quest.Reward));

        protected override List<Triplet<SI.Item, L, L>> NowAvailable()
        {
            // Each reward's type id is resolved through GameState twice, once for the item and
            // once for its name. r.Max becomes the value column through conversion to L.
            return _quest.LibItem.Rewards.Select(r => new Triplet<SI.Item, L, L>
                {
                    First = state.GameState.OfTypeId(r.TypeId),
                    Second = state.GameState.OfTypeId(r.TypeId).Name(), 
                    Third = r.Max
                }).ToList();
        }

        protected override void ShareAction()
        {
            system.fb.Share.Posting.QuestComplete(GetType().Name);
        }

        protected override void OnClose()
        {
            // The handler is invoked without a null check, so callers must pass a non-null action.
            _handler();
        }

        protected override bool ShowNowAvailableText()
        {
            // Returning false hides the "available now" header that AhoyUpgrade shows by default.
            return false;
        }
    }
}
