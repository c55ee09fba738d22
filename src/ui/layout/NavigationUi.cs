/*
 * Builds the bottom navigation bar as one element tree: a full-size container holds the footer
 * background, a row of navigation buttons and a settings gear anchored to the top right. The map
 * and fort buttons switch the main scene, close all open windows, and then ask MFooter for the
 * navigation matching the new scene.
 */
using system.localization;
using tutor.tag;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.support;
using UnityEngine;

namespace ui.layout
{
    public static class NavigationUi
    {
        public static x.raw.XObj NavPanel(NavigationKind kind)
        {
            // For a given kind at most one of map and fort gets a true third argument: map when
            // the kind is InVillage, fort when it is InMap.
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed("ui.marginal.footer.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 0, 1)[
                    X.HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 22, Anchor.Middle, 1)[
                        X.Btn("ui.nav.team", MWindow.Team).Tag("team"),
                        X.Btn("ui.nav.quests", MWindow.Quests).Tag("quests"),
                        X.Btn("ui.nav.shiplog", MWindow.Journal),
                        X.Btn("ui.nav.clan", () => MWindow.Notify(L.Wnd.Title.Soon.Clans, L.Wnd.Soon.Clans)),
                        X.Btn("ui.nav.map", () =>
                        {
                            // The footer is requested with InMap only after the scene change and
                            // PopAll, so it matches the scene just entered.
                            MMain.StageMap();
                            MWindow.PopAll();
                            MFooter.Navigation(NavigationKind.InMap);
                        }, kind == NavigationKind.InVillage).Tag("map"),
                        X.Btn("ui.nav.fort", () =>
                        {
                            // Mirrors the map handler and passes InVillage, the kind that makes
                            // the map button's third argument true on the next bar.
                            MMain.Village();
                            MWindow.PopAll();
                            MFooter.Navigation(NavigationKind.InVillage);
                        }, kind == NavigationKind.InMap).Tag("village")
                    ],
                    X.BtnFixed("ui.settings.gear.small", MWindow.Config, null, null, null, null, Anchor.RightTop, 12, -20, 1, null, true)
                ]
            ];
        }
    }
}
