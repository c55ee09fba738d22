/*
 * Builds the content of a defeat popup that lists the given objectives with their progress and
 * offers three routes onward. MakeContent first builds the objectives strip. It then nests that
 * strip in a reward-style pane under a tasks tape, followed by two advice rows, each with a green
 * button, and a map button. Finally it adds two zero-size fixed containers that carry the defeat
 * and anchor animations and the title text. Each button handler runs its own fixed sequence of
 * manager calls before opening its destination.
 */
using System.Linq;
using ui.managers;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using SysL = system.localization.L;

namespace ui.layout.windows.ahoy
{
    public class AhoyDefeat : Popup
    {
        /// <summary>
        /// Kept as the reference passed in and read only when MakeContent builds the strip, so a
        /// null list makes that Select throw and an empty list gives an empty row.
        /// </summary>
        private readonly System.Collections.Generic.List<api.R.Objective> _goals;
        public AhoyDefeat(System.Collections.Generic.List<api.R.Objective> goals) : base(false) {
            _goals = goals;
        }
        
        protected override ui.x.raw.XObj MakeContent()
        {
            // Each objective becomes a 142-wide cell with its small asset frame, an 8-unit spacer
            // and the text progress / count; for example, progress 2 and count 5 read "2/5". The
            // numbers become SysL through its explicit cast.
            ui.x.raw.XObj targets = X.ImgSliced("ui.area.dark", width: U.Parent, height: U.Content, padL: 12, padR: 12, padT: 12, padB: 12).NestedIn(X.HDiv(width: U.Parent, spacing: 12, alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                _goals.Select(el => X.HDiv(142, spacing: 0, alignment: ui.q.types.Anchor.LeftMiddle).NestedInMulti(ui.layout.resource.Frame.Small(el.AssetKey), ui.q.lego.windows.WinBlock.Spacer(8), Txt.AhoyNormal((SysL) el.Progress), Txt.AhoyNormal(SysL.Fixed("/")), Txt.AhoyNormal((SysL) el.Count))).ToArray()));
            
            return X.Div(width: 520, alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                X.ImgSliced("ui.wnd.reward.pane", width: U.Parent, height: U.Content, padL: 12, padR: 12, padT: 118, padB: 14).NestedInMulti(
                    X.VDiv(width: U.Parent, padL: 12, padR: 12, padB: 12, alignment: ui.q.types.Anchor.Middle).NestedInMulti(
                        X.Img("ui.wnd.reward.tape").NestedInMulti(Txt.AhoyYellow(SysL.Wnd.Mission.Tasks)),
                        targets,
                        ui.q.lego.alias.Area.Dark().NestedIn(X.HDiv(width: U.Parent, spacing: 12,  alignment: ui.q.types.Anchor.Middle).NestedInMulti(X.Img("ui.frame.small2").NestedInMulti(X.Img("res.mastery.small")),
                            Txt.AhoyNormalMultiline(SysL.Wnd.Ahoy.Do.Upgrade, U.Parent, U.Default),
                            ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Team,
                                () =>
                                {
                                    // Switches to the village and its footer navigation, then
                                    // calls PopAll and resets the header, and opens the Team
                                    // window last, after those calls.
                                    MMain.Village();
                                    MFooter.Navigation(NavigationKind.InVillage);
                                    MWindow.PopAll();
                                    MHeader.Default();
                                    MWindow.Team();
                                }, 140))),
                        ui.q.lego.alias.Area.Dark().NestedIn(X.HDiv(width: U.Parent, spacing: 12,  alignment: ui.q.types.Anchor.Middle).NestedInMulti(X.Img("ui.frame.small2").NestedInMulti(X.Img("res.gold.small")),
                            Txt.AhoyNormalMultiline(SysL.Wnd.Ahoy.Do.Buy, U.Parent, U.Default),
                            ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Lawka,
                                () =>
                                {
                                    // Same sequence as the team button, ending with the Lawka
                                    // window instead.
                                    MMain.Village();
                                    MFooter.Navigation(NavigationKind.InVillage);
                                    MWindow.PopAll();
                                    MHeader.Default();
                                    MWindow.Lawka();
                                }, 140))),
                        X.HDiv(alignment: ui.q.types.Anchor.Middle).NestedIn(ui.q.lego.alias.Btn.AlwaysGreen(SysL.Btn.Map,
                                    () =>
                                    {
                                        // Unlike the other two buttons, this one never calls
                                        // MMain.Village: it clears windows, resets the header,
                                        // sets the map footer navigation and shows the stage map.
                                        MWindow.PopAll();
                                        MHeader.Default();
                                        MFooter.Navigation(NavigationKind.InMap);
                                        MMain.StageMap();
                                    }, 168))
                        )
                    ),
                X.DivFixed(width: 0, height: 0, null, ui.q.types.Anchor.MiddleTop, 0,60,0, 0, 0, 0).NestedInMulti(
                    X.AniFixed("ani.defeat", AniConfig.LoopAndWait, ui.q.types.Anchor.Middle, x: 0, y: -124),
                    X.DivFixed(anchor: ui.q.types.Anchor.Middle, y: 10).NestedIn(Txt.AhoyDefeat(SysL.Wnd.Title.Ahoy.Defeat))),
                X.DivFixed(width: 0, height: 0, null, ui.q.types.Anchor.MiddleBottom, 0, 0, 0, 0, 0, 0).NestedIn(X.AniFixed("ani.anchor", AniConfig.LoopAndWait, ui.q.types.Anchor.Middle, x: 0, y: 64))
                );
        }
    }
}
