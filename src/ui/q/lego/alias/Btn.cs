/*
 * Builds button widgets from sliced sprites, each with a text label child, mostly on the green
 * sprite. Stateful variants stack two or three layers in one Div. Each layer gets a flag derived
 * from the same Prop, so the caller's enabled or state value decides which layer's flag is true.
 * All layers share the title and width. The indexer on a built element adds its children, and Tag
 * attaches the optional tag to the active layer only.
 */
using state.assetkey;
using system.localization;
using tutor.tag;
using ui.layout.utils;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.q.lego.alias
{
    public static class Btn
    {
        /// <summary>
        /// Takes no enabled flag, unlike Green, so this button is built without a disabled
        /// counterpart layer.
        /// </summary>
        public static XBtn AlwaysGreen(
            Prop<L> title,
            UnityEngine.Events.UnityAction handler,
            U width
        )
        {
            // The cast back to XBtn throws at runtime if the indexer's result is not an XBtn.
            return (XBtn) X.BtnSliced(
                "splash.btn.green",
                handler,
                width: width
            )[
                Txt.BtnGreen(title)
            ];
        }

        /// <summary>
        /// Same shape as AlwaysGreen, but with the blue sprite and the blue label style.
        /// </summary>
        public static XBtn AlwaysBlue(
            Prop<L> title,
            UnityEngine.Events.UnityAction handler,
            U width
        )
        {
            return (XBtn) X.BtnSliced(
                "ui.btn.blue",
                handler,
                width: width
            )[
                Txt.BtnBlue(title)
            ];
        }

        /// <summary>
        /// The green layer gets enabled and the dark image gets enabled.Not(). With enabled true,
        /// the green layer's flag is true and the dark one's is false, and the reverse when enabled
        /// is false.
        /// </summary>
        public static XObj Green(
            Prop<L> title,
            Prop<bool> enabled,
            UnityEngine.Events.UnityAction handler,
            U width,
            string tag = null)
        {
            // The dark layer is an image rather than a button, so it has no handler.
            return X.Div()[
                X.BtnSliced("splash.btn.green", handler, enabled, width: width).Tag(tag)[
                    Txt.BtnGreen(title)
                ],
                X.ImgSliced("ui.btn.dark", enabled.Not(), width: width)[Txt.BtnDisabled(title)]
            ];
        }

        /// <summary>
        /// Like Green, except the dark layer carries a tooltip built from the locked-mission text,
        /// with the number 66 passed as given.
        /// </summary>
        public static XObj WhereToGet(
            Prop<L> title,
            Prop<bool> enabled,
            UnityEngine.Events.UnityAction handler,
            U width,
            string tag = null)
        {
            return X.Div()[
                X.BtnSliced("splash.btn.green", handler, enabled, width: width).Tag(tag)[
                    Txt.BtnGreen(title)
                ],
                X.ImgSliced("ui.btn.dark", enabled.Not(), width: width)
                 .WithTooltip(L.Wnd.Howtoget.Mission.Locked, 66)[
                    Txt.BtnDisabled(title)
                ]
            ];
        }

        /// <summary>
        /// Each layer shows the title, the cost item's tiny icon and the required amount in a row
        /// with 8 spacing. The dark layer is a button wired to disabledHandler, so presses made
        /// while enabled is false reach that handler instead of handler.
        /// </summary>
        public static XObj GreenWithCost(
            Prop<L> title,
            Prop<bool> enabled,
            UnityEngine.Events.UnityAction handler,
            UnityEngine.Events.UnityAction disabledHandler,
            state.items.Item cost,
            Prop<int> required,
            U width,
            string tag = null)
        {
            return X.Div()[
                X.BtnSliced("splash.btn.green", handler, enabled, width: width).Tag(tag)[
                    X.HDiv(U.Parent, spacing: 8)[
                        Txt.BtnGreen(title),
                        X.Img(cost.AssetKey(AssetSize.Tiny)),
                        Txt.BtnGreen(required.CastToT())
                    ]
                ],
                X.BtnSliced("ui.btn.dark", disabledHandler, enabled.Not(), width: width)[
                    X.HDiv(U.Parent, spacing: 8)[
                        Txt.BtnDisabled(title),
                        X.Img(cost.AssetKey(AssetSize.Tiny)),
                        Txt.BtnDisabled(required.CastToT())
                    ]
                ]
            ];
        }

        /// <summary>
        /// The int cost is cast to L and shown before the currency label in a horizontal row.
        /// </summary>
        public static XObj GemLawkaBtn(int cost, L currency, U width, UnityEngine.Events.UnityAction handler)
        {
            return X.BtnSliced(
                    "splash.btn.green",
                    handler,
                    width: width
                )[
                    X.HDiv(U.Parent)[
                        Txt.BtnGreen((L) cost),
                        Txt.BtnGreen(currency)
                    ]
                ];
        }

        /// <summary>
        /// The gem icon is looked up from game state once, when this element is built.
        /// </summary>
        public static XObj GetGems(U width, UnityEngine.Events.UnityAction handler)
        {
            return X.BtnSliced(
                    "splash.btn.green",
                    handler,
                    width: width
                )[
                    X.HDiv(U.Parent)[
                        Txt.BtnGreen(L.Btn.Getrubies),
                        X.Img(state.GameState.OfTypeId(state.PermanentId.IdGem).AssetKey(AssetSize.Tiny))
                    ]
                ];
        }

        /// <summary>
        /// The icon from the given asset key comes before the cast cost, the reverse order of
        /// GemLawkaBtn.
        /// </summary>
        public static XObj LawkaBtn(int cost, string assetKey, UnityEngine.Events.UnityAction handler, U width)
        {
            return X.BtnSliced(
                    "splash.btn.green",
                    handler,
                    width: width
                )[
                    X.HDiv(U.Parent)[
                        X.Img(assetKey),
                        Txt.BtnGreen((L) cost)
                    ]
                ];
        }

        /// <summary>
        /// The plain string is wrapped with L.Fixed to fit the L-typed label parameter.
        /// </summary>
        public static XObj BillingBtn(string text, UnityEngine.Events.UnityAction handler, U width)
        {
            return X.BtnSliced(
                    "splash.btn.green",
                    handler,
                    width: width
                )[
                    X.HDiv(U.Parent)[
                        Txt.BtnGreen(L.Fixed(text))
                    ]
                ];
        }


        /// <summary>
        /// A lone dark image with no handler or flag, styled like the disabled layers above.
        /// </summary>
        public static XObj Disabled(Prop<L> title, U width)
        {
            return X.ImgSliced("ui.btn.dark", width: width)[Txt.BtnDisabled(title)];
        }


        /// <summary>
        /// A null width falls back to the parent's width and a null height to the content's height.
        /// The label uses the accent text style on the light area sprite.
        /// </summary>
        public static XObj ClickableLightArea(Prop<L> text, U width, U height,
            UnityEngine.Events.UnityAction handler)
        {
            return X.BtnSliced("ui.area.light", handler, null, null,
                    width ?? U.Parent, height ?? U.Content, 12, 12, 12, 12)[
                    Txt.Accent(text)
                ];
        }

        /// <summary>
        /// Maps one ButtonState to three layer flags. Tracing Max gives green false, info false,
        /// dark image true and max marker true. Disabled shows the same dark image, but its max
        /// marker flag is false. Info sends presses to infoHandler on a dark button with an info
        /// marker anchored at the top-right.
        /// </summary>
        public static XObj WithInfo(Prop<L> title, Prop<ButtonState> state,
            UnityEngine.Events.UnityAction handler, UnityEngine.Events.UnityAction infoHandler, U width,
            string tag = null)
        {
            return X.Div()[
                X.BtnSliced("splash.btn.green", handler, state.Map(v => v == ButtonState.Active), width: width)
                 .Tag(tag)[Txt.BtnGreen(title)],
                X.BtnSliced("ui.btn.dark", infoHandler, state.Map(v => v == ButtonState.Info), width: width)[
                    X.ImgFixed("ui.marker.info", null, null, null, 0, 0, 0, 0,
                        Anchor.RightTop, Anchor.Middle, -10, -10, 1, 1, 0, 1),
                    Txt.BtnDisabled(title)
                ],
                X.ImgSliced("ui.btn.dark", state.Map(v => v == ButtonState.Disabled || v == ButtonState.Max),
                    width: width)[
                    X.ImgFixed("ui.marker.max", state.Map(s => s == ButtonState.Max), null, null, 0, 0, 0, 0,
                        Anchor.RightTop, Anchor.Middle, 20, 0, 1, 1, 0, 2),
                    Txt.BtnDisabled(title)
                ]
            ];
        }

        /// <summary>
        /// In WithInfo, Active and Info each select their own layer, while Disabled and Max share
        /// the dark image.
        /// </summary>
        public enum ButtonState
        {
            Active,
            Info,
            Disabled,
            Max
        }
    }
}
