/*
 * Level-up popup for a collection: the title comes from the collection's type id, the tape shows
 * the full level label with the current level number, and the newly available list is built from
 * the next level's bonuses. Sharing posts a collection-upgraded event with the class name.
 */
using System.Collections.Generic;
using System.Linq;
using static system.fb.Share;
using system.localization;
using state.items;
using ui.x;
using ui.x.prop;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy
{
    public class AhoyColLevelUp : AhoyUpgrade
    {
        private readonly SCollection _col;

        public AhoyColLevelUp(SCollection col)
        {
            _col = col;
        }

        protected override L Title() =>
            L.Wnd.Title.Ahoy.Levelup(_col.TypeId);

        protected override x.raw.XObj TapeValue() =>
            X.HDiv(U.Content, null, null, 0, 0, 0, 0, 8)[
                Txt.AhoyYellow(L.Wnd.Level.Full),
                Txt.AhoyYellow(_col.NumValue.CastToT())
            ];

        /// <summary>
        /// Each bonus pair becomes a triplet of the item, its name and its value text from
        /// L.Item.Bonus.Value with the type id and amount; Get is read once, so the list is a
        /// snapshot.
        /// </summary>
        protected override List<Triplet<Item, L, L>> NowAvailable() =>
            _col.NextLevelBonuses.Get().Select(bonus =>
                new Triplet<Item, L, L>
                {
                    First = bonus.First,
                    Second = bonus.First.Name(),
                    Third = L.Item.Bonus.Value(bonus.First.TypeId, bonus.Second)
                })
                .ToList();

        /// <summary>
        /// GetType().Name gives "AhoyColLevelUp" here, or the subclass name if subclassed.
        /// </summary>
        protected override void ShareAction() => Posting.CollectionUpgraded(GetType().Name);
    }
}
