/*
 * Builds a skill icon at three sizes. A null skill gives a placeholder cap with a lock; a real
 * skill shows its icon at the matching AssetSize, with a lock overlay bound to NumValue being 0.
 * Smaller and Small add a tooltip on the frame, while Normal stacks a button holding the icon with
 * a locked copy of the frame.
 */
using state.assetkey;
using state.items;
using ui.layout.utils;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.resource
{
    public static class SkillFrame
    {
        /// <summary>
        /// The third arguments are complementary conditions on NumValue: greater than 0 for the
        /// button, equal to 0 for the locked image; a negative value meets neither. The handler
        /// defaults to null.
        /// </summary>
        public static x.raw.XObj Normal(SSkill skill = null, UnityAction handler=null) =>
            skill == null
                ? X.Img("ui.frame.ability", null, 2)[
                    X.Img("res.skill.cap.normal"),
                    X.Img("ui.lock.normal", null, 2)
                ]
                : X.Div()[
                    X.Btn("ui.frame.ability", handler, skill.NumValue.Map(v => v > 0), null, 0, 0, 0, 0, Anchor.Middle, 2, "[Btn]", false)[
                        X.Img(skill.AssetKey(AssetSize.Normal))
                    ],
                    X.Img("ui.frame.ability", skill.NumValue.Map(v => v == 0), 2)[
                        X.Img(skill.AssetKey(AssetSize.Normal)),
                        X.Img("ui.lock.normal", null, 1)
                    ]
                ];

        /// <summary>
        /// Differs from Small only in the frame asset, the cap asset and AssetSize.Smaller; the
        /// lock image is always built but bound to NumValue being 0.
        /// </summary>
        public static x.raw.XObj Smaller(SSkill skill) =>
            skill == null
                ? X.Img("ui.frame.small", null, 2)[
                    X.Img("res.skill.cap.smaller"),
                    X.Img("ui.lock.small", null, 2)
                ]
                : X.Img("ui.frame.small", null, 2).WithTooltip(skill, 66)[
                    X.Img(skill.AssetKey(AssetSize.Smaller)),
                    X.Img("ui.lock.small", skill.NumValue.Map(v => v == 0), 1)
                ];

        public static x.raw.XObj Small(SSkill skill) =>
            skill == null
                ? X.Img("ui.frame.small2", null, 2)[
                    X.Img("res.skill.cap.small"),
                    X.Img("ui.lock.small", null, 2)
                ]
                : X.Img("ui.frame.small2", null, 2).WithTooltip(skill, 66)[
                    X.Img(skill.AssetKey(AssetSize.Small)),
                    X.Img("ui.lock.small", skill.NumValue.Map(v => v == 0), 1)
                ];
    }
}
