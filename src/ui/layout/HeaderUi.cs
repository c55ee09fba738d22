/*
 * Builds the top header bars and the stage and region mission maps as XObj trees. Default shows
 * the player level, food, gold and gem values with buttons that open windows. Gold and gem are
 * read through two static AVar<int> values that EnsureInit creates once and Default must call
 * before reading them. MissionPreview and CoregameHeader keep the same frame and level slot but
 * swap the resource bars for one entry per mission goal; only the coregame version watches
 * progress and completion. MapUi places a button per stage or available mission at its library
 * coordinates, and each button leads to another map or window.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.mission;
using library.item.libraryItem.missionGoals;
using state;
using state.assetkey;
using state.items;
using system.localization;
using system.storage;
using tutor.tag;
using ui.layout.resource;
using ui.layout.utils;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;


namespace ui.layout {
    /// <summary>
    /// The static fields below live for the whole process, so every Default header shares the same
    /// two smoothed values.
    /// </summary>
    public static class HeaderUi {
        /// <summary>
        /// Null until EnsureInit runs; seeded from the gold attribute and shown in place of the raw
        /// value.
        /// </summary>
        private static AVar<int> SmoothGold;
        /// <summary>
        /// Same as SmoothGold, but built over the gem attribute.
        /// </summary>
        private static AVar<int> SmoothGem;
        /// <summary>
        /// Set to true only at the end of EnsureInit, so later Default calls reuse the existing
        /// values instead of building new ones.
        /// </summary>
        private static bool SmoothInit = false;

        public static XObj Default() {
            // Must come before the layout below, because SmoothGold and SmoothGem are null until
            // EnsureInit has run once.
            EnsureInit();
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed("ui.marginal.header.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop)[
                    X.HDiv(U.Parent, null, null, 20, 20, 0, 0, 14, Anchor.Middle)[
                        X.Div(U.P70, null, null, 0, 0, 0, 0, Anchor.RightTop)[
                            X.Btn("res.playerlevel.header", ToPlayer, null, null, 0, 0, 0, 0, Anchor.Middle, 1, "[Btn]", false)[
                                Txt.HeaderPlayerLvl(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.CastToT())]
                        ],
                        X.HDiv(U.Parent, null, null, 0, 0, 2, 0, 10, Anchor.Middle)[
                            X.Div(U.Parent, null, null, 32)[
                                X.ImgFixed("res.food.header", null, null, null, 0, 0, 0, 0, Anchor.LeftMiddle,
                                    Anchor.Middle, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", null, U.Parent, U.Content, 0, 4, 4, 6, Anchor.Middle)[
                                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 4, Anchor.Middle)[
                                        Txt.Header(GameState.OfTypeId(PermanentId.IdFood).NumValue.CastToT()),
                                        X.Btn("ui.btn.plus", MWindow.BuyFood)
                                    ]
                                ]
                            ],
                            X.Div(U.Parent, null, null, 32)[
                                X.ImgFixed("res.gold.header", null, null, null, 0, 0, 0, 0, Anchor.LeftMiddle,
                                    Anchor.Middle, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", null, U.Parent, U.Content, 0, 4, 4, 6, Anchor.Middle)[
                                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 4, Anchor.Middle)[
                                        Txt.Header(SmoothGold.CastToT()),
                                        X.Btn("ui.btn.plus", MWindow.Lawka)
                                    ]
                                ]
                            ],
                            X.Div(U.Parent, null, null, 32)[
                                X.ImgFixed("res.gem.header", null, null, null, 0, 0, 0, 0, Anchor.LeftMiddle,
                                    Anchor.Middle, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", null, U.Parent, U.Content, 0, 4, 4, 6, Anchor.Middle)[
                                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 4, Anchor.Middle)[
                                        Txt.Header(SmoothGem.CastToT()),
                                        X.Btn("ui.btn.plus", () => {
                                            // The gem button closes every open window before
                                            // opening its own, while the food and gold buttons
                                            // open theirs without closing others.
                                            MWindow.PopAll();
                                            MWindow.RubyLawka();
                                        })
                                    ]
                                ]
                            ]
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// Shows each goal's Amount, cast to L once when the header is built, so the numbers stay
        /// fixed; the smoothed values are not used here, so EnsureInit is not called. An empty list
        /// leaves the goal row with no children.
        /// </summary>
        public static XObj MissionPreview(List<MissionGoal> goals) {
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed("ui.marginal.header.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop)[
                    X.HDiv(U.Parent, null, null, 20, 20, 0, 0, 14, Anchor.Middle)[
                        X.Div(U.P70, null, null, 0, 0, 0, 0, Anchor.RightTop)[
                            X.Btn("res.playerlevel.header", ToPlayer, null, null, 0, 0, 0, 0, Anchor.Middle, 1, "[Btn]", false)[
                                Txt.HeaderPlayerLvl(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.CastToT())]
                        ],
                        X.HDiv(U.Parent, null, null, 0, 0, 2, 0, 10, Anchor.Middle)[
                            goals.Select(goal => {
                                // One slot per goal: a banner image holding a small frame of the
                                // goal's asset, and a bar holding the amount text; goals appear in
                                // list order.
                                return X.Div(U.Parent, null, null, 32)[
                                    X.ImgFixed(goal.BannerAssetKey, null, null, null, 0, 0, 12, 0, Anchor.LeftMiddle,
                                        Anchor.MiddleTop, 0, 16, 1, 1)[
                                        Frame.Small(goal.AssetKey)
                                    ],
                                    X.ImgSliced("ui.bar.light", null, U.Parent, 62, 0, 4, 4, 6,
                                        Anchor.Middle)[
                                        X.HDiv(U.Parent, null, null, 60, 4, 0, 0, 4, Anchor.Middle)[
                                            Txt.HeaderMissionGoal((L) goal.Amount)
                                        ]
                                    ]
                                ];
                            }).ToArray()
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// Unlike MissionPreview, the level slot here is a plain image with no click handler, and
        /// each goal's progress and completion are watched rather than read once.
        /// </summary>
        public static XObj CoregameHeader(List<MissionEntry> goals) {
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed("ui.marginal.header.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop)[
                    X.HDiv(U.Parent, null, null, 20, 20, 0, 0, 14, Anchor.Middle)[
                        X.Div(U.P70, null, null, 0, 0, 0, 0, Anchor.RightTop)[
                            X.Img("res.playerlevel.header", null, 1)[Txt.HeaderPlayerLvl(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.CastToT())]
                        ],
                        X.HDiv(U.Parent, null, null, 0, 0, 2, 0, 10, Anchor.Middle)[
                            goals.Select(goal => {
                                // Progress is wrapped in AWatch<int>.Watch with a lambda that
                                // re-reads goal.Progress, and IsComplete is passed to
                                // AWatch<bool>.Watch for the frame. Required is cast once, so a
                                // goal with Progress 3 and Required 10 reads "3/10", and only the
                                // first number can change.
                                return X.Div(U.Parent, null, null, 32)[
                                    X.ImgFixed(goal.BannerAssetKey, null, null, null, 0, 0, 12, 0, Anchor.LeftMiddle,
                                        Anchor.MiddleTop, 0, 16, 1, 1)[
                                        Frame.SmallOrGreen(goal.AssetKey, AWatch<bool>.Watch(goal.IsComplete))
                                    ],
                                    X.ImgSliced("ui.bar.light", null, U.Parent, 62, 0, 4, 4, 6,
                                        Anchor.Middle)[
                                        X.HDiv(U.Parent, null, null, 60, 4, 0, 0, 4, Anchor.Middle)[
                                            Txt.HeaderMissionGoal(AWatch<int>.Watch(() => goal.Progress).CastToT()), 
                                            Txt.HeaderMissionGoal(L.Fixed("/")),
                                            Txt.HeaderMissionGoal((L) goal.Required)
                                        ]
                                    ]
                                ];
                            }).ToArray()
                        ]
                    ]
                ]
            ];
        }


        /// <summary>
        /// Shared by the level buttons in Default and MissionPreview; it closes all windows first,
        /// so player info opens with no other window open.
        /// </summary>
        private static void ToPlayer() {
            MWindow.PopAll();
            MWindow.PlayerInfo();
        }

        /// <summary>
        /// Runs at most once, because SmoothInit is checked first and set last.
        /// </summary>
        private static void EnsureInit() {
            if (SmoothInit) return;
            var goldAttr = GameState.OfTypeId(PermanentId.IdGold).NumValue;
            // Seeded with the attribute's current value, so the first header shows the real amount
            // before any change arrives.
            SmoothGold = new AVar<int>(goldAttr.Get());
            SmoothGold.DependOn(goldAttr);
            // The Smoother is built over the source attribute and the smoothed variable, and no
            // reference to it is kept. The gem block below repeats these three steps for the gem
            // attribute.
            new Smoother(goldAttr, SmoothGold);

            var gemAttr = GameState.OfTypeId(PermanentId.IdGem).NumValue;
            SmoothGem = new AVar<int>(gemAttr.Get());
            SmoothGem.DependOn(gemAttr);
            new Smoother(gemAttr, SmoothGem);

            // Setting the flag last means a run that stops partway through leaves it false.
            SmoothInit = true;
        }
    }
 
    public static class MapUi {
        public static XObj Stage() {
            // Every stage in the game state gets a button, in list order, whether it is playable
            // or not.
            var stages = GameState.ListAll<SStage>();
            var root = X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160, Anchor.Middle);
            var container = X.Img("mission.map.back.stage");
            // Each button sits at its stage's library X and Y, has a name label below it, and is
            // tagged "stage_" plus the type id, for example "stage_4".
            stages.ForEach(s => {
                container.Add(
                    X.BtnFixed(s.AssetKey(AssetSize.Normal), () => {
                            // Only the stage with TypeId 4 opens a region map, and its type id is
                            // passed on as the stage id. Any other stage shows the "soon" notice.
                            if (s.TypeId == 4) {
                                MMain.RegionMap(s.TypeId);
                            } else  {
                                MWindow.Notify(L.Wnd.Title.Soon.Stage, L.Wnd.Soon.Stage);
                            }
                        }, null, null, null, null, Anchor.Middle, s.LibItem.X, s.LibItem.Y)
                        .Tag("stage_" + s.TypeId)[
                            X.DivFixed(U.P200, U.P40, null, Anchor.MiddleBottom, 0, -40)[
                                Txt.MapText(s.Name())
                            ]
                        ]
                );
            });
            // The frame is added after the container, as the root's last child.
            return root[
                container,
                X.ImgSliced("mission.map.frame", null, U.Parent, U.Parent, 0, 0, 0, 0, Anchor.Middle)
            ];
        }

        public static XObj Region(int stageId) {
            // Keeps only missions of the given stage that report IsAvailable, so unavailable
            // missions get no button at all. A stage id with no matching missions gives an empty
            // map.
            var missions = GameState.ListAll<SMission>()
                .Where(m => m.LibItem.StageId == stageId && m.IsAvailable()).ToList();
            return X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160, Anchor.Middle)[
                X.Img("mission.map.back.region")[
                    missions.Select(m => {
                        // Each button opens the mission preview window for its mission. It is
                        // tagged "mission_icon_" plus the type id, and its check marker receives
                        // whether the mission's value equals 1, read once when the region is
                        // built. The navigation button at the end returns to the stage map.
                        return X.BtnFixed(m.AssetKey(AssetSize.Normal), () => {
                                MWindow.MissionPreview(m);
                            }, null, null, null, null, Anchor.Middle, m.LibItem.X, m.LibItem.Y)
                            .Tag("mission_icon_" + m.TypeId)[
                                X.DivFixed(U.P200, U.P40, null, Anchor.MiddleBottom, 0, -40)[
                                    Txt.MapText(m.Name())
                                ],
                                X.ImgFixed("mission.marker.check", m.NumValue.Get() == 1, null, null, 0, 0, 0, 0, Anchor.RightBottom, Anchor.Middle, 0, 0,1, 1)
                            ];
                    }).ToArray()
                ],
                X.ImgSliced("mission.map.frame", null, U.Parent, U.Parent, 0, 0, 0, 0, Anchor.Middle),
                X.BtnFixed("ui.nav.map", MMain.StageMap, null, null, null, null, Anchor.Middle, 226, -446, 2)
            ];
        }
    }
}
