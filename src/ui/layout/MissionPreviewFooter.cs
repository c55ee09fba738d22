/*
 * Builds a footer row of five skill slots from the team stored in LocalStorage.Team. The team list
 * is copied and padded with -1 entries, and each entry goes through Repeat to SkillNode. A -1
 * entry gives an empty skill frame. A hero id gives its first skill, its consumable count capped
 * at 99, and the hero's small portrait.
 */
using System.Collections.Generic;
using library.item.libraryItem.skillData.skillData;
using state;
using state.assetkey;
using state.items;
using system.localization;
using system.storage;
using ui.layout.resource;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;


namespace ui.layout {
    public static class MissionPreviewFooter {
        public static XObj GetPane() {
            return X.Div(U.Parent, U.Parent, null, 0, 0, 0, 0, Anchor.Middle, 10000)[
                X.ImgSlicedFixed("ui.marginal.footer.back", null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom)[
                    X.HDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 22, Anchor.Middle)[
                        LocalStorage.Team.Map(l => {
                            var result = new List<int>();
                            l.ForEach(e => { result.Add(e); });

                            // Pads to five entries, so three heroes a, b and c become [a, b, c,
                            // -1, -1]; a team of five or more is left unchanged.
                            for (var i = result.Count; i < 5; i++) {
                                result.Add(-1);
                            }

                            return result;
                        }).Repeat(SkillNode)
                    ]
                ]
            ];
        }

        private static XObj SkillNode(int heroId) {
            // -1 is the padding marker added in GetPane.
            if (heroId == -1) {
                return SkillFrame.Normal();
            }

            var hero = GameState.OfTypeId<SHero>(heroId);
            // Only the first skill is shown, so each hero in the team needs at least one skill.
            var skill = hero.Skills[0];

            // The cast requires the first skill's data to be SkillDataActive, or it throws
            // InvalidCastException. The count is read once, when the node is built.
            var skillCount = GameState.OfTypeId(((SkillDataActive)skill.LibItem.SkillData).ConsumableId).NumValue.Get();

            // The click handler does nothing, and a count of 150 is displayed as 99.
            return SkillFrame.Normal(skill, () => { })[
                X.ImgFixed("coregame.ability.bar", null, null, null, 0, 0, 0, 0, Anchor.RightBottom, Anchor.Middle, -8,
                        -8, 1, 1, 0, 3)
                    [Txt.SkillAmount((L) System.Math.Min(skillCount, 99))],
                X.DivFixed(U.Z0, U.Z0, null, Anchor.MiddleTop, 0, 0, 0, 0, 0, 0, 3)[
                    Frame.Small(hero.AssetKey(AssetSize.Small))
                ]
            ];
        }
    }
}
