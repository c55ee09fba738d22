/*
 * Base for reward popups: MakeContent lays out a sliced pane holding the subclass content, an
 * animated header over the title text, an anchor animation at the bottom, and a tape strip showing
 * the subclass value. Subclasses supply only Title, TapeValue and AhoyContent, and the constructor
 * passes true to Popup.
 */
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.support;

namespace ui.layout.windows.ahoy
{
    public abstract class Ahoy : Popup
    {
        protected Ahoy() : base(true)
        {
        }

        /// <summary>
        /// Pane width is 518; AhoyContent goes inside the sliced pane, while Title and TapeValue
        /// are placed in separate fixed elements, and each of the three is called once per build.
        /// </summary>
        protected override x.raw.XObj MakeContent() =>
            X.Div(518)[
                X.ImgSliced("ui.wnd.reward.pane", null, U.Parent, U.Content, 12, 12, 176, 14)[
                    AhoyContent()
                ],
                X.DivFixed(0, 0, null, Anchor.MiddleTop, 0, 30, 0, 0, 0, 0, 4, 1)[
                    X.AniFixed("ani.ahoy", AniConfig.LoopAndWait, Anchor.Middle, 0, 0, -1),
                    X.DivFixed(null, null, null, Anchor.Middle, 0, 42, 0, 0, 0, 0, 1, 1)[
                        Txt.AhoyVictory(Title())
                    ]
                ],
                X.DivFixed(0, 0, null, Anchor.MiddleBottom, 0, 0, 0, 0, 0, 0, 4, 1)[
                    X.AniFixed("ani.anchor", AniConfig.LoopAndWait, Anchor.Middle, 0, 64)
                ],
                X.ImgFixed("ui.wnd.reward.tape", null, null, null, 0, 0, 0, 0, Anchor.MiddleTop, Anchor.Middle, 0, 122, 1, 1, 0, 10, null)[
                    TapeValue()
                ]
            ];

        protected abstract L Title();
        protected abstract x.raw.XObj TapeValue();
        protected abstract x.raw.XObj AhoyContent();
    }
}
