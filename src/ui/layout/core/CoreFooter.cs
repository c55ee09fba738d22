/*
 * Builds the battle footer: a bar holding a row of five skill buttons, one per slot. Each button
 * shows a skill's icon and a remaining-amount badge bound to SkillState.Amount. A click uses the
 * skill through the supplied handler when some amount is left; otherwise it opens a purchase
 * window, and the purchase is fed to the engine and added to the amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame;
using coregame.engine.input;
using library.tutorialItem;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using static ui.x.X;

namespace ui.layout.core {
    public class CoreFooter {
        private readonly Action<SkillState> _useHandler;
        private readonly List<SkillState> _skills;

        /// <summary>
        /// Always fills exactly five slots: skills beyond the fifth are dropped, and missing ones
        /// become null, which SkillNode renders as an empty frame.
        /// </summary>
        public CoreFooter(List<SkillState> skills, Action<SkillState> useHandler) {
            _useHandler = useHandler;
            
            _skills = new List<SkillState>();
            for (int i = 0; i < 5; i++) {
                _skills.Add(skills.Count > i ? skills[i] : null);
            }
        }

        private XObj SkillNode(SkillState skillState, ICoreEngine engine) {
            if (skillState == null)
                return SkillFrame.Normal(null);
            
            void BuyHandler(int amount) {
                // The purchase goes to the engine as player input and is also added to the local
                // Amount that the badge is bound to.
                engine.FeedPlayerInput(PlayerInput.BuySkillInBattle(amount, skillState.SkillTypeId));
                skillState.Amount.Set(skillState.Amount.Get() + amount);
            }

            void ClickHandler() {
                // Every open window is closed before the purchase window opens.
                if (skillState.Amount.Get() == 0) {
                    MWindow.PopAll();
                    MWindow.BuySkill(skillState.SkillTypeId, BuyHandler);
                } else {
                    _useHandler(skillState);
                }
            }

            // The badge text is empty at zero and otherwise capped at 99, so 150 shows as 99. The
            // plus image is bound to whether the amount is zero.
            return Btn("ui.frame.ability", ClickHandler)[
                Img(skillState.AssetKey),
                
                ImgFixed("coregame.ability.bar", null, null, null, 0, 0, 0, 0, Anchor.RightBottom, Anchor.Middle, -8, -8, 1, 1, 0, 3)[
                    Txt.SkillAmount(skillState.Amount.Map(v => v == 0 ? system.localization.L.Fixed(string.Empty) : Math.Min(v, 99))),
                    Img("coregame.ability.plus", skillState.Amount.Map(v => v == 0 ))
                ]
            ];
        }

        public XObj GetPane(ICoreEngine engine) => Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 100000)[
            ImgSlicedFixed("ui.marginal.footer.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom)[
                HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 22)[
                    _skills.Select(state => SkillNode(state, engine)).ToArray()
                ]
            ]
        ];
    }
}
