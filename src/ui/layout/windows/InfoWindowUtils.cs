/*
 * Builds the popup windows that explain a mastery or level item, a skill, or a resource the player
 * lacks, all from a shared set of private row builders. Each public method wraps a vertical stack
 * with 12 spacing and 12 padding in a SimplePopup of width 520. The stack combines some of these
 * parts: a short header row, a description, a skill stats table, a required-amount row and a "how
 * to get" section. WhereToGet chooses that last section from the runtime type of the location the
 * item reports for the RejectEntry. Buttons in that section open a mission preview or a collection
 * window through MWindow. Nothing is shared between calls, and each call builds a new element
 * tree.
 */
using System.Collections.Generic;
using System.Linq;
using library;
using library.item.libraryItem;
using state;
using state.assetkey;
using state.checker;
using state.items;
using state.reject;
using state.wheretoget;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.layout.windows.journal;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;
using utils.lang;
using Area = ui.q.lego.alias.Area;


namespace ui.layout.windows
{
    public static class InfoWindowUtils
    {
        /// <summary>
        /// Title is the item name. Below it come the tier or level header, the description and the
        /// required amount, then where the missing resource can be found.
        /// </summary>
        public static Popup MasteryOrLevelMissingResource(Item masteryOrLevel, RejectEntry missingResource)
        {
            return new SimplePopup(520, U.Content, masteryOrLevel.Name(), X.VDiv(
                U.Parent, spacing: 12, padding: Padding.A(12, 12, 12, 12)) [
                    MasteryOrLevelShortInfo(masteryOrLevel),
                    Txt.NormalMultiline(masteryOrLevel.Description()), ResRequiredRight(missingResource),
                    WhereToGet(missingResource)
                ]);
        }

        /// <summary>
        /// Gives only the skill's description and stats, with no requirement rows.
        /// </summary>
        public static Popup SkillInfo(SSkill skill)
        {
            return new SimplePopup(520, U.Content, skill.Name(),
                X.VDiv(
                    U.Parent, spacing: 12, padding: Padding.A(12, 12, 12, 12)) [
                        SkillGeneralInfo(skill), SkillStats(skill)
                    ]);
        }

        /// <summary>
        /// Same body as SkillInfo, then the required amount shown with a tiny icon instead of a
        /// tooltip frame, then where to get the resource.
        /// </summary>
        public static Popup SkillRequiredResource(SSkill skill, RejectEntry missingResource)
        {
            return new SimplePopup(520, U.Content, skill.Name(),
                X.VDiv(
                    U.Parent, spacing: 12, padding: Padding.A(12, 12, 12, 12)) [
                        SkillGeneralInfo(skill), SkillStats(skill), ResRequiredRightTiny(missingResource),
                        WhereToGet(missingResource)
                    ]);
        }

        /// <summary>
        /// When left is true, the title is the missing item's name and its slash frame is left
        /// aligned. Otherwise the title is the generic Required label and the frame is centered.
        /// </summary>
        public static Popup ShowCollectionMissingResource(RejectEntry missingResource, bool left)
        {
            return new SimplePopup(520, U.Content, left ? missingResource.Item.Name() : L.Wnd.Required,
                X.VDiv(
                    U.Parent, spacing: 12, padding: Padding.A(12, 12, 12, 12)) [
                        left ? ResRequiredLeft(missingResource) : ResRequiredMiddle(missingResource),
                        WhereToGet(missingResource)
                    ]);
        }

        private static XObj MasteryOrLevelShortInfo(Item masteryOrLevel)
        {
            // STier items show a tier letter and a tier name, both derived from NumValue. Any
            // other item shows the level label followed by the raw number.
            return masteryOrLevel is STier
                ? X.HDiv(spacing: 8, alignment: Anchor.LeftMiddle) [
                    X.Img(masteryOrLevel.AssetKey(AssetSize.Tiny)), Txt.Accent(L.Hero.Tier.Letter(masteryOrLevel.NumValue.Get())),
                    Txt.Accent(L.Hero.Tier.Name(masteryOrLevel.NumValue.Get()))
                ]
                : X.HDiv(spacing: 8, alignment: Anchor.LeftMiddle) [
                    X.Img(masteryOrLevel.AssetKey(AssetSize.Tiny)), Txt.Accent(L.Wnd.Level.Full),
                    Txt.Accent((L) masteryOrLevel.NumValue.Get())
                ];
        }

        private static XObj SkillGeneralInfo(SSkill skill)
        {
            // The skill's normal-size icon is nested inside the ability frame image, and the
            // description sits to its right.
            return X.HDiv(spacing: 12) [
                X.Img("ui.frame.ability") [X.Img(skill.AssetKey(AssetSize.Normal))],
                Txt.NormalMultiline(skill.Description())
            ];
        }

        private static XObj SkillStats(SSkill skill)
        {
            var lvl = skill.NumValue.Get();
            // Looks up the current and the next level entries by number. A null nextLevel means
            // the skill is at its highest level.
            var level = skill.LibItem.Levels.Find(l => l.Level == lvl);
            var nextLevel = skill.LibItem.Levels.Find(l => l.Level == lvl + 1);
            // The first row is the level itself: label, current level, and either lvl + 1 or the
            // Max label.
            var tripletList = new List<Triplet<L, L, L>>
            {
                new Triplet<L, L, L>(L.Wnd.Level.Full, lvl, nextLevel == null ? L.Wnd.Max : (L)(lvl + 1))
            };

            // Adds one row per parameter. Params is read at index i, while names and values are
            // keyed by i + 1. If the current level has no entry, the row shows 0; if there is no
            // next level, it shows Max. Example: at level 3, where level 4 exists, with two
            // params, the rows are "Level 3 → 4", then param 1 at level 3 → param 1 at level 4,
            // then param 2 the same way.
            var cnt = skill.LibItem.ParamsCount;
            for (var i = 0; i < cnt; i++)
            {
                tripletList.Add(new Triplet<L, L, L>(L.Skill.Param.Name(skill.TypeId, i + 1),
                    level == null ? (L)0 : L.Skill.Param.Value(skill.TypeId, i + 1, level.Params[i]),
                    nextLevel == null ? L.Wnd.Max : L.Skill.Param.Value(skill.TypeId, i + 1, nextLevel.Params[i])));
            }

            // Each triplet becomes one row inside a light area: a label 150 wide, the current
            // value, a next marker image, then the next value.
            return Area.Light(null) [X.VDiv(spacing: 8) [tripletList.Select(p =>
                X.HDiv(
                        alignment: Anchor.Middle) [Txt.AccentLeft(p.First, 150), Txt.AccentCenter(p.Second), X.Img("ui.marker.next"), Txt.AccentCenter(p.Third)]).ToArray()]];
        }

        /// <summary>
        /// Shows the item inside a small frame with a tooltip, followed by the single needed
        /// amount.
        /// </summary>
        private static XObj ResRequiredRight(RejectEntry amount)
        {
            return X.HDiv(spacing: 8, alignment: Anchor.Middle) [
                Txt.Accent(L.Wnd.Required), Txt.AccentCenter(amount.Item.Name()),
                Frame.SmallWithTooltip(amount.Item), Txt.Accent((L) amount.Needed.GetSingleValue())
            ];
        }

        private static XObj ResRequiredRightTiny(RejectEntry amount)
        {
            return X.HDiv(spacing: 8, alignment: Anchor.Middle) [
                Txt.Accent(L.Wnd.Required),
                Txt.AccentCenter(amount.Item.Name()), X.Img(amount.Item.AssetKey(AssetSize.Tiny)),
                Txt.Accent((L) amount.Needed.GetSingleValue())
            ];
        }

        /// <summary>
        /// Left-aligned counterpart of ResRequiredMiddle; both render one slash frame built from
        /// the item and the needed amount.
        /// </summary>
        private static XObj ResRequiredLeft(RejectEntry amount)
        {
            return X.HDiv(spacing: 8, alignment: Anchor.LeftMiddle) [
                Frame.SmallWithSlash(amount.Item, amount.Needed.GetSingleValue())
            ];
        }

        private static XObj ResRequiredMiddle(RejectEntry amount)
        {
            return X.HDiv(spacing: 8, alignment: Anchor.Middle) [
                Frame.SmallWithSlash(amount.Item, amount.Needed.GetSingleValue())
            ];
        }

        private static XObj WhereToGet(RejectEntry requirement)
        {
            // Dispatches on the location's runtime type. A null result or any other type matches
            // neither check and falls through to the Nowhere panel.
            var itemLocation = requirement.Item.WhereToGet(requirement);
            if (itemLocation is InMission)
            {
                return GetInMission(itemLocation as InMission);
            }

            if (itemLocation is InCollection)
            {
                return GetInCollection(itemLocation as InCollection);
            }

            return GetNowhere();
        }

        private static XObj GetInMission(InMission locations)
        {
            // Builds one light sliced panel per mission. Each panel shows the stage name, then "-
            // " and the mission name, and a 140-wide button that receives the mission's
            // availability flag.
            return X.VDiv(spacing: 12) [
                    Txt.AccentLeft(L.Wnd.Howtoget0),
                    X.VDiv(spacing: 12) [
                        locations.Missions.Select(mission => X.ImgSliced("ui.area.light",
                            alignment: Anchor.Middle) [
                            X.HDiv(alignment: Anchor.Middle) [
                                X.VDiv() [
                                        Txt.AccentLeft(
                                            GameState.OfTypeId(mission.LibItem.StageId).Name()),
                                        X.HDiv(alignment: Anchor.Middle) [
                                            Txt.Accent(L.Fixed("- ")),
                                            Txt.AccentLeft(GameState.OfTypeId(mission.TypeId).Name())
                                        ]
                                    ],
                                X.Div(alignment: Anchor.Middle) [
                                    Btn.WhereToGet(L.Btn.Getres.Mission,
                                        mission.IsAvailable(), delegate
                                        {
                                            // The delegate captures the mission of its own Select
                                            // iteration, so each button previews its own mission.
                                            MWindow.MissionPreview(mission);
                                        }, 140)
                                ]
                            ]
                        ]).ToArray()
                    ]
                ];
        }

        private static XObj GetInCollection(InCollection locations)
        {
            // Builds a single panel for the collection that shows the level it requires. Its
            // button uses the always-green style, not an availability flag.
            return X.VDiv(spacing: 12) [
                    Txt.AccentLeft(L.Wnd.Howtoget0),
                    X.VDiv(spacing: 12) [
                        Area.Light() [
                            X.HDiv(alignment: Anchor.Middle) [
                                X.VDiv() [
                                        Txt.AccentLeft(locations.Collection.Name()),
                                        X.HDiv(alignment: Anchor.Middle) [
                                            Txt.Accent(L.Fixed("- ")),
                                            Txt.Accent(L.Wnd.Level.Full),
                                            Txt.AccentLeft((L) locations.RequiredLevel)
                                        ]
                                    ],
                                X.Div(alignment: Anchor.Middle) [
                                    Btn.AlwaysGreen(L.Btn.Getres.Collection, delegate
                                    {
                                        MWindow.Collection(locations.Collection);
                                    }, 140)
                                ]
                            ]
                        ]
                    ]
                ];
        }

        private static XObj GetNowhere()
        {
            // Fallback panel of height 84 whose text goes through OfTextUntranslated, not a
            // localized key.
            return X.ImgSliced("ui.area.light", null, U.Parent, 84, alignment: Anchor.Middle) [
                Txt.AccentLeft(L.OfTextUntranslated("Nowhere"))
            ];
        }
    }
}
