/*
 * Player level-up popup on top of Ahoy, with no constructor arguments. Both the tape and the
 * content read the player level from GameState through IdPlayerLevel each time they are built. The
 * tape shows that level beside its tiny icon. The content lists the bonuses that PlayerLevelsInfo
 * grants for the level, one row each with a tooltip frame, name and value.
 */
using System.Linq;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using utils.lang;
using L = system.localization.L;

namespace ui.layout.windows.ahoy
{
    public class AhoyPlayerLevel : Ahoy
    {
        protected override L Title() => L.Wnd.Title.Ahoy.Player.Levelup;


        protected override XObj TapeValue()
        {
            // The variable named team holds the player-level resource, and its NumValue is the
            // level number shown.
            var team = state.GameState.OfTypeId<state.items.SResource>(state.PermanentId.IdPlayerLevel);
            return X.HDiv(width: U.Content,
                    spacing: 8,
                    alignment: ui.q.types.Anchor.Middle)
                .NestedInMulti(
                    Txt.AhoyYellow(L.Wnd.Level.Full),
                    X.Img(team.AssetKey(state.assetkey.AssetSize.Tiny)),
                    Txt.AhoyYellow(team.NumValue.CastToT()));
        }

        protected override XObj AhoyContent()
        {
            // Each pair from GetBonusesForLevel is a bonus type id and its value. The id is
            // resolved to its SBonus state item, and then movement-speed and attack-speed bonuses
            // are dropped, so every bonus is looked up even if it is later filtered out. Select
            // and Where are lazy and run only when ToArray enumerates them.
            var bonuses = state.utils.PlayerLevelsInfo.GetBonusesForLevel(state.GameState.OfTypeId(state.PermanentId.IdPlayerLevel).NumValue.Get())
                .Select(b => new Pair<state.items.SBonus, double>
                    (state.GameState.OfTypeId<state.items.SBonus>((b.First)), b.Second))
                .Where(b => b.First.LibItem.TypeId != state.PermanentId.BonusMovementSpeed && b.First.LibItem.TypeId != state.PermanentId.BonusAttackSpeed);

            // The dark area has a fixed height of 284 with a scroll box inside, so the bonus rows
            // scroll within that height. In each row, FillSpacer takes the free width and pushes
            // the value text to the right edge.
            return X.VDiv(width: U.Parent, padL: 12, padR: 12, padB: 12, alignment: ui.q.types.Anchor.Middle)
                .NestedInMulti(
                    Txt.AhoyAccent(L.Wnd.Ahoy.Playerlevel),
                    ui.q.lego.alias.Area.Dark(284).NestedInMulti(
                        X.ScrollBox(width: U.Parent, height: U.Parent, alignment: ui.q.types.Anchor.MiddleTop)
                            .NestedInMulti(
                                X.VDiv(width: U.Parent, alignment: ui.q.types.Anchor.Middle)
                                    .NestedInMulti(
                                        bonuses
                                            .Select(el => X.HDiv(width: U.Parent, spacing: 0, alignment: ui.q.types.Anchor.Middle)
                                                .NestedInMulti(layout.resource.Frame.SmallWithTooltip(el.First),
                                                    ui.q.lego.windows.WinBlock.Spacer(12),
                                                    Txt.AhoyAccent(L.Item.Name(el.First.TypeId)),
                                                    ui.q.lego.windows.WinBlock.FillSpacer(),
                                                    Txt.AhoyAccent(L.Item.Bonus.Value(el.First.TypeId, el.Second)))).ToArray()
                                    ))
                    ),
                    X.HDiv(alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                        ui.q.lego.alias.Btn.AlwaysGreen(L.Btn.Ok, ui.managers.MWindow.Pop, 168),
                        ui.q.lego.alias.Btn.AlwaysBlue(L.Btn.Share, () => system.fb.Share.Posting.TeamLevel(GetType().Name), 168))
                    );
        }
    }
}
