/*
 * Builds the village screen as a parallax scene: a sea strip holds the sun, clouds, sky, foam,
 * reflection, rock and dinghy layers, and a scroll box one screen wide with content two screens
 * wide goes beside it. Each layer's X listens to the scroll content's screen X, scaled by its own
 * factor plus its starting offset. The rock carries one button per collection in game state, each
 * placed from its level library position.
 */
using System.Linq;
using state;
using state.items;
using tutor.tag;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.support;
using ui.resolution;
using Debug = UnityEngine.Debug;

namespace ui.layout
{
    public static class VillageUi
    {
        public static x.raw.XObj VillagePane()
        {
            // Half of the screen height beyond 1280, added to the sea's vertical offset; a height
            // of 1400 gives 60, so the sea sits at -60 instead of -120, and a height below 1280
            // makes it negative.
            var p = (Ui.ScreenHeight - 1280) / 2;

            // Two copies of the sea image side by side across twice the screen width, so the strip
            // still covers the view while it shifts.
            var sea = X.HDivFixed(
                Ui.ScreenWidth * 2, null, null, 0, 0, 0, 0, -1, Anchor.MiddleBottom, 0, -120 + p, 1, Anchor.Middle
            )[
                X.Img("village.sea", null, 1),
                X.Img("village.sea", null, 1)
            ];

            var sun = X.ImgFixed("village.sun", null, null, null, 0, 0, 0, 0, Anchor.Middle, Anchor.Middle, -250, -750, 1, 1, 0, 5, "sun");

            var clouds = X.ImgTiledFixed("village.clouds", null, U.Parent, null, Anchor.Middle, 0, -642, 0, 2, "clouds");

            var sky = X.HDivFixed(
                    null, null, null, 0, 0, 0, 0, -1, Anchor.Middle, 0, -642, 1, Anchor.Middle
                )[
                    X.Img("village.sky", null, 1),
                    X.Img("village.sky", null, 1)
                ];

            var foam = X.ImgTiledFixed("village.foam", null, Ui.ScreenWidth * 2, null, Anchor.Middle, 0, 100, 0, 4, null);

            var reflection = X.ImgFixed("village.reflection", null, null, null, 0, 0, 0, 0, Anchor.Middle, Anchor.Middle, -16, 66, 1, 1, 0, 3, "reflection");

            // The rock's children are the collection buttons plus three looping torch animations
            // at fixed offsets.
            var rock = X.ImgFixed("village.rock", null, null, null, 0, 0, 0, 0, Anchor.Middle, Anchor.Middle, -10, -430, 1, 1, 0, 6, "rock")[
                X.Div(U.Parent, U.Parent)[
                    GameState.ListAll<SCollection>().Select(DrawCollection).ToArray()
                 ],
                X.AniFixed("ani.torch", AniConfig.Infinite, Anchor.Middle, 120, 310),
                X.AniFixed("ani.torch", AniConfig.Infinite, Anchor.Middle, 55, -155),
                X.AniFixed("ani.torch", AniConfig.Infinite, Anchor.Middle, 0, 100)
            ];

            var dingy = X.BtnFixed("village.misc.dingy",
                () => Debug.Log("dinghy"),
                null, null, null, null,
                Anchor.Middle,
                -40 - 41,
                -40,
                9,
                "dinghy",
                false
            );

            // Empty content twice the screen width inside a scroll box one screen wide gives one
            // screen width of scrolling; its ScreenX is the only input the parallax reads.
            var sdiv = X.Div(Ui.ScreenWidth * 2, U.Parent);
            var scrollBox = X.Div(U.Parent, U.Parent)[
                X.ScrollBox(Ui.ScreenWidth)[
                    sdiv
                ]
            ];

            // Each mapping adds back the layer's starting X (sun -250, rock -10, dinghy -81,
            // reflection -16), so at ScreenX 0 the layers stay where they were built; at ScreenX
            // -500 the sun moves to -150 and the sea to -125.
            var watchX = AWatch<double>.Watch(() => sdiv.ScreenX);
            sun.X.Listen(watchX.Map(v => v * -0.2 - 250));
            sky.X.Listen(watchX.Map(v => v * -0.15));
            clouds.X.Listen(watchX.Map(v => v * -0.1));
            sea.X.Listen(watchX.Map(v => v * 0.25));
            // Rock, dinghy and reflection share the factor 0.05, so they keep their relative
            // positions while scrolling.
            rock.X.Listen(watchX.Map(v => v * 0.05 - 10));
            dingy.X.Listen(watchX.Map(v => v * 0.05 - 40 - 41));
            reflection.X.Listen(watchX.Map(v => v * 0.05 - 16));
            foam.X.Listen(watchX.Map(v => v * 0.2));

            return X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160)[
                X.Div(U.Parent, U.Parent)[
                    sea[sun, clouds, sky, foam, reflection, rock, dingy],
                    scrollBox
                ]
            ];
        }

        /// <summary>
        /// Builds one collection's button from its large asset; tapping opens the collection window
        /// with 0, and the tag becomes, for type 7, "collection_7".
        /// </summary>
        private static x.raw.XObj DrawCollection(SCollection item)
        {
            var button = X.BtnFixed(
                    item.AssetKeyLarge,
                    () => MWindow.Collection(item, 0),
                    null, null, null, null,
                    Anchor.MiddleBottom,
                    0, 0, 10, null, false
                )
                .Tag("collection_" + item.TypeId);

            // Level bar labelled with the collection name, plus a 32-wide box on its left holding
            // the current level number.
            var label = X.DivFixed(0, 0, null, Anchor.MiddleBottom, 0, 0, 0, 0, 0, 0, 1, 1)[
                X.ImgSlicedFixed(
                    "village.level_bar",
                    null,
                    U.Content,
                    null,
                    40, 10, 0, 6,
                    Anchor.MiddleTop, 0, 0, 1
                )[
                    Txt.CollectionLevel(item.Name()),
                    X.DivFixed(32, null, null, Anchor.LeftMiddle, 0, 0, 0, 0, 0, 4, 1, 1)[
                        Txt.CollectionLevel(item.NumValue.CastToT())
                    ]
                ]
            ];

            // The label is added as a child of the button, so it moves with it.
            var btn = button[label];

            // MapAction passes the library item, whose position replaces the zero X and Y offsets
            // given to BtnFixed.
            item.LevelInfo.LibItem.MapAction(libItem =>
            {
                btn.X.Set(libItem.Pos.X);
                btn.Y.Set(libItem.Pos.Y);
            });
            
            return btn;
        }
    }
}
