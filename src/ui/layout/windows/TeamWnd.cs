/*
 * Builds a four-tab team window: a player character sheet, a hero roster, a resource inventory and
 * a shop grid. The character sheet totals each stat from the current player level's bonuses plus
 * collection bonuses and learned passive skills. Opening a hero, either from a roster button or by
 * constructing the window on tab 1 with a hero, pushes a detail pane with level, mastery tier and
 * four skill slots. Button states, visibility and counters are bound through Ext.Map and AFunc so
 * they follow game state, while a few values such as player experience are read once when the tab
 * is built. Purchases and upgrades go through RpcLock calls, and blocked actions open MWindow
 * dialogs instead.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroSkillLevels;
using library.item.libraryItem.skillData;
using library.item.libraryItem.skillData.skillData;
using library.root;
using state;
using state.assetkey;
using state.checker;
using state.items;
using state.reject;
using state.utils;
using system.localization;
using tutor.tag;
using ui.layout.resource;
using ui.layout.utils;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using utils.lang;
using UnityEngine;

namespace ui.layout.windows
{
    /// <summary>
    /// Tabbed window whose tab contents are built in MakeTabs and which can stack a hero detail
    /// pane on top via Push.
    /// </summary>
    public class TeamWnd : TabbedWindow
    {
        /// <summary>
        /// Index of the tab selected after the tabs are built; it follows the AddTab order in
        /// MakeTabs, so 1 is the Team tab.
        /// </summary>
        private readonly int _activeTab;
        /// <summary>
        /// Hero whose detail pane is pushed when the tabs are built; it stays null unless the
        /// window was opened on tab 1.
        /// </summary>
        private SHero _heroToShow;

        public TeamWnd(int activeTab = 0, SHero hero = null) : base(true)
        {
            _activeTab = activeTab;
            // A hero passed with any other tab is dropped, e.g. TeamWnd(0, hero) opens the
            // Character tab with no pane, since the pane belongs to the hero roster on tab 1.
            if (_activeTab == 1)
            {
                _heroToShow = hero;
            }
        }

        protected override double TabWidth()
        {
            return 160;
        }

        protected override int Width()
        {
            return 704;
        }

        protected override int Height()
        {
            return 810;
        }

        protected override L Title()
        {
            return L.Wnd.Title.Team;
        }

        /// <summary>
        /// AddTab order fixes the tab indices: Character 0, Team 1, Inventory 2, Lawka 3, which
        /// _activeTab relies on. Every tab's content is built here, up front, not when the tab is
        /// first opened.
        /// </summary>
        protected override void MakeTabs()
        {
            AddTab(L.Tab.Character, true, new XObj[] { PlayerInfo() });
            AddTab(L.Tab.Team, true, new XObj[] { HeroList() });
            AddTab(L.Tab.Inventory, true, new XObj[] { Inventory() });
            AddTab(L.Tab.Lawka, true, new XObj[] { Lawka() });
            // Set only after all four tabs exist so that any index from 0 to 3 names a real tab.
            TabIndex = _activeTab;
            // The pane is pushed after the tab is selected, so it sits over the roster it was
            // opened from.
            if (_heroToShow != null)
            {
                Push(new XObj[] { HeroDetailedPane(_heroToShow) });
            }
        }

        /// <summary>
        /// Produces one stat row: the bonus item, the base value summed from every player-level
        /// entry with this type id, and the extra value summed from every extra bonus whose item
        /// has this type id. Example: player entries (Strength 5) and (Strength 3) plus one extra
        /// Strength entry of 2 give base text for 8 and extra text for 2.
        /// </summary>
        private Triplet<SBonus, L, L> Calc(int typeId, List<Pair<int, double>> playerStats, IEnumerable<Pair<SBonus, double>> extraBonuses)
        {
            var bonus = GameState.OfTypeId<SBonus>(typeId);
            var baseValue = playerStats.Where(s => s.First == typeId).Sum(s => s.Second);
            var extraValue = extraBonuses.Where(s => s.First.TypeId == typeId).Sum(s => s.Second);
            var valueText = L.Item.Bonus.Value(typeId, baseValue);
            // The 0.0001 threshold treats zero, rounding residue and negative sums as no extra, so
            // those show an empty text instead of the extra value.
            var extraText = extraValue > 0.0001 ? L.Item.Bonus.Extravalue(typeId, extraValue) : L.Fixed(string.Empty);
            return new Triplet<SBonus, L, L>(bonus, valueText, extraText);
        }

        private XObj PlayerInfo()
        {
            // Flattens each collection's bonuses for its current level into one list of (bonus,
            // value) pairs.
            var collectionBonuses = GameState.ListAll<SCollection>()
                .SelectMany(c => c.CurLevelBonuses.Get())
                .ToList();
            // Only skills with a level above zero and passive skill data count; each gives the
            // bonus named by its passive data and the first parameter of the level entry whose
            // Level equals the skill's current level.
            var skillBonuses = GameState.ListAll<SSkill>()
                .Where(s => s.NumValue.Get() > 0 && s.LibItem.SkillData.GetSkillDataType() == SkillDataType.Passive)
                .Select(s => new Pair<SBonus, double>(
                    GameState.OfTypeId<SBonus>(((SkillDataPassive)s.LibItem.SkillData).BonusId),
                    s.LibItem.Levels.Find((HeroSkillLevels l) => l.Level == s.NumValue.Get()).Params[0]))
                .ToList();
            // Collection and skill bonuses are merged so Calc can scan a single sequence per stat.
            var extraBonuses = collectionBonuses.Concat(skillBonuses).ToList();
            // Base stats come from the bonus table for the player's current level value.
            var playerStats = PlayerLevelsInfo.GetBonusesForLevel(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get());
            // Fourteen stats in a fixed order, which is the left-to-right, top-to-bottom order of
            // the three-column grid below.
            var stats = new List<Triplet<SBonus, L, L>>
            {
                Calc(PermanentId.BonusStrength, playerStats, extraBonuses),
                Calc(PermanentId.BonusStamina, playerStats, extraBonuses),
                Calc(PermanentId.BonusAgility, playerStats, extraBonuses),
                Calc(PermanentId.BonusHealth, playerStats, extraBonuses),
                Calc(PermanentId.BonusAttack, playerStats, extraBonuses),
                Calc(PermanentId.BonusArmor, playerStats, extraBonuses),
                Calc(PermanentId.BonusAttackSpeed, playerStats, extraBonuses),
                Calc(PermanentId.BonusCritPercent, playerStats, extraBonuses),
                Calc(PermanentId.BonusCritMultiplier, playerStats, extraBonuses),
                Calc(PermanentId.BonusDodgePercent, playerStats, extraBonuses),
                Calc(PermanentId.BonusAntiCritPercent, playerStats, extraBonuses),
                Calc(PermanentId.BonusAntiDodgePercent, playerStats, extraBonuses),
                Calc(PermanentId.BonusIgnoreArmor, playerStats, extraBonuses),
                Calc(PermanentId.BonusMovementSpeed, playerStats, extraBonuses)
            };
            // Experience is shown relative to the current level. Example: level starts at 100,
            // next at 250, total 175, so xpInLevel is 75, xpForLevel is 150 and the bar fills to
            // 0.5.
            var curLevelXp = PlayerLevelsInfo.CurLevelXp();
            var nextLevelXp = PlayerLevelsInfo.NextLevelXp();
            var xpInLevel = GameState.OfTypeId(PermanentId.IdExperience).NumValue.Get() - curLevelXp;
            var xpForLevel = nextLevelXp - curLevelXp;

            // When nextLevelXp is above zero the row shows "xpInLevel / xpForLevel"; at zero or
            // below only xpInLevel is shown. The two rows use opposite conditions, so only one is
            // visible. A negative nextLevelXp fills the bar completely. These numbers are plain
            // values read here, not bindings.
            return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 0, Anchor.MiddleTop, 1, 1, 1, null)[new XObj[]
            {
                X.HDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, null)[new XObj[]
                {
                    X.Img("ui.frame.wood_hero", null, 1)[new XObj[] { X.Img("coregame.tile.hero", null, 1) }],
                    X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 8, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                    {
                        Txt.AccentLeft(L.Fixed(GameState.Name.Get()), null),
                        Area.Light(U.Parent, U.Parent, null)[new XObj[]
                        {
                            X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 6, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                            {
                                X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                                {
                                    Txt.AccentLeft(L.Wnd.Player.Level, null),
                                    ResInfo.Of(GameState.OfTypeId(PermanentId.IdPlayerLevel))
                                }],
                                X.ProgressBar(464, nextLevelXp < 0 ? 1d : (double)xpInLevel / xpForLevel, 1),
                                X.HDiv(null, null, nextLevelXp > 0, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                                {
                                    Txt.Accent((L)xpInLevel),
                                    Txt.Accent(L.Fixed("/")),
                                    Txt.Accent((L)xpForLevel)
                                }],
                                X.Div(null, null, nextLevelXp <= 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                                {
                                    Txt.Accent((L)xpInLevel)
                                }]
                            }]
                        }]
                    }]
                }],
                WinBlock.Spacer(8),
                Txt.Accent(L.Wnd.Player.Common),
                WinBlock.Spacer(8),
                Area.Light(U.Parent, U.Content, null)[new XObj[]
                {
                    X.GridDiv(U.Parent, U.Content, 3, 196, 64, 0, 0, 0, 0, 12, 12, Anchor.LeftTop)[stats
                        .Select(b => X.HDiv(196, 64, null, 0, 20, 0, 0, 12, Anchor.Middle, 1, null)[new XObj[]
                        {
                            Frame.SmallWithTooltip(b.First),
                            X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                            {
                                Txt.AccentRight(b.Second, null),
                                Txt.AhoyYellowRight(b.Third)
                            }]
                        }])
                        .ToArray()]
                }]
            }];
        }

        /// <summary>
        /// Hired heroes come first because OrderBy on "level == 0" puts false before true; each
        /// group is then ordered by the library Sorting value. Example: a hired hero with Sorting 9
        /// is listed before an unhired one with Sorting 1.
        /// </summary>
        private XObj HeroList()
        {
            return X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[new XObj[]
            {
                X.VDiv(U.Parent, U.Content, null, 12, 12, 12, 12, 12, Anchor.Middle, 1, 1, 1, null)[GameState.ListAll<SHero>()
                    .OrderBy(s => s.Level.NumValue.Get() == 0)
                    .ThenBy(s => s.LibItem.Sorting)
                    .Select(HeroInList)
                    .ToArray()]
            }];
        }

        /// <summary>
        /// One roster card. Both the hired and the not-hired blocks are always added, each with a
        /// visibility bound to the hero's level, so the card switches content when a hero is bought
        /// without being rebuilt. The check marker follows IsInTeam.
        /// </summary>
        private XObj HeroInList(SHero hero)
        {
            return X.Div(U.Parent, 196, null, 0, 0, 20, 0, Anchor.Middle, 1, null)[new XObj[]
            {
                X.ImgSliced("ui.area.light", null, U.Parent, U.Parent, 0, 0, 24, 12, Anchor.Middle, 1, null)[new XObj[]
                {
                    X.HDiv(U.Parent, U.Parent, null, 12, 12, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                    {
                        X.Img("ui.frame.metal", null, 1)[new XObj[]
                        {
                            X.ImgFixed("ui.marker.check", hero.IsInTeam, null, null, 0, 0, 0, 0, Anchor.LeftBottom, Anchor.Middle, -10, -10, 1, 1, 0, 1, null),
                            X.Img(hero.AssetKey(AssetSize.Normal), null, 1)
                        }],
                        WinBlock.Spacer(12),
                        ExistingHeroInList(hero),
                        NewHeroInList(hero)
                    }]
                }],
                X.ImgFixed("ui.frame.piratename", null, null, null, 0, 0, 0, 0, Anchor.MiddleTop, Anchor.Middle, 0, 0, 1, 1, 0, 2, null)[new XObj[]
                {
                    Txt.Accent(hero.Name())
                }]
            }];
        }

        /// <summary>
        /// Content for a hired hero: level and tier, four skill slots, an Improve button that
        /// pushes the detail pane, and a team toggle.
        /// </summary>
        private XObj ExistingHeroInList(SHero hero)
        {
            // Bound to the level value, so the block appears as soon as the level rises above
            // zero.
            var hired = Ext.Map<bool, int>(hero.Level.NumValue, v => v > 0);
            // Skills are read at indices 0 to 3, so the hero's skill list must hold at least four
            // entries, though any of them may be null. The Improve button is tagged with
            // "upgrade_hero_" plus the type id so tutor code can find it by that name.
            return X.HDiv(U.Parent, U.Parent, hired, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
            {
                X.VDiv(80, U.Parent, null, 0, 0, 24, 0, 12, Anchor.LeftTop, 1, 1, 1, null)[new XObj[]
                {
                    ResInfo.Of("res.level.tiny", hero.Level.ValueFormatted),
                    ResInfo.Of("res.mastery.tiny", hero.Tier.ValueFormatted)
                }],
                X.VDiv(U.Parent, null, null, 0, 0, 8, 0, 12, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                {
                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                    {
                        HeroSkill(hero.Skills[0]),
                        HeroSkill(hero.Skills[1]),
                        TagStorage.Tag(
                            Btn.AlwaysGreen(L.Btn.Improve, () => Push(new XObj[] { HeroDetailedPane(hero) }), 144),
                            "upgrade_hero_" + hero.TypeId)
                    }],
                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                    {
                        HeroSkill(hero.Skills[2]),
                        HeroSkill(hero.Skills[3]),
                        Btn.AlwaysBlue(
                            Ext.Map<L, bool>(hero.IsInTeam, v => v ? L.Btn.Hero.From.Team : L.Btn.Hero.To.Team),
                            hero.ToggleInTeam,
                            144)
                    }]
                }]
            }];
        }

        /// <summary>
        /// Content for a hero not yet hired: a hire prompt, the cost items and a Hire button.
        /// </summary>
        private static XObj NewHeroInList(SHero hero)
        {
            // Visible only at level 0, the complement of the hired block's "above zero" test for
            // levels of zero or more.
            var notHired = Ext.Map<bool, int>(hero.Level.NumValue, v => v == 0);
            // Cost frames come from the library cost list. The button state is bound to
            // CostChecker.CheckOkAuto: Active when the cost is covered, Info otherwise. The buy
            // call and the missing-resources dialog are passed as its two actions.
            return X.VDiv(U.Parent, U.Parent, notHired, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, null)[new XObj[]
            {
                Txt.AccentMultiline(L.Wnd.Hero.Do.Hire, U.Parent, U.Parent),
                X.HDiv(U.Parent, null, null, 62, 78, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                {
                    X.HDiv(null, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[hero.LibItem.Cost
                        .Select((CostItem c) => Frame.SmallWithSlash(GameState.OfTypeId(c.TypeId), c.Amount))
                        .ToArray()],
                    WinBlock.FillSpacer(),
                    Btn.WithInfo(
                        L.Btn.Hero.Hire,
                        Ext.Map<Btn.ButtonState, bool>(CostChecker.CheckOkAuto(hero.LibItem.Cost),
                            hasRes => hasRes ? Btn.ButtonState.Active : Btn.ButtonState.Info),
                        () => RpcLock.BuyHero(hero),
                        () => MWindow.MissingForHero(hero),
                        144,
                        null)
                }]
            }];
        }

        /// <summary>
        /// Small skill slot, 116 wide in both branches so a row of slots lines up even when some
        /// are empty.
        /// </summary>
        private static XObj HeroSkill(SSkill skill)
        {
            // A null skill renders an empty skill frame with no star or level.
            if (skill == null)
            {
                return X.Div(116, null, null, 0, 0, 0, 0, Anchor.LeftMiddle, 1, null)[new XObj[]
                {
                    SkillFrame.Smaller(null)
                }];
            }

            // The star and the level number share a binding that shows them only when the skill
            // level is above zero.
            return X.HDiv(116, 52, null, 0, 0, 0, 0, 4, Anchor.LeftMiddle, 1, null)[new XObj[]
            {
                SkillFrame.Smaller(skill),
                X.Img("ui.marker.star", Ext.Map<bool, int>(skill.NumValue, v => v > 0), 1),
                X.Div(null, null, Ext.Map<bool, int>(skill.NumValue, v => v > 0), 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                {
                    Txt.Accent(Ext.CastToT(skill.NumValue))
                }]
            }];
        }

        /// <summary>
        /// Detail pane: general info on top, level and mastery panels side by side, then one node
        /// for each of the four skill slots, which again requires at least four skill entries.
        /// </summary>
        private XObj HeroDetailedPane(SHero hero)
        {
            return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.Middle, 1, 1, 1, null)[new XObj[]
            {
                GeneralInfo(hero),
                X.HDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, null)[new XObj[]
                {
                    LevelInfo(hero),
                    TierInfo(hero)
                }],
                X.ImgSliced("ui.area.light", null, U.Parent, 320, 10, 10, 12, 12, Anchor.MiddleTop, 1, "skills")[new XObj[]
                {
                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.MiddleTop, 1, null)[new XObj[]
                    {
                        MakeSkillNode(hero.Skills[0]),
                        MakeSkillNode(hero.Skills[1]),
                        MakeSkillNode(hero.Skills[2]),
                        MakeSkillNode(hero.Skills[3])
                    }]
                }]
            }];
        }

        /// <summary>
        /// Mastery is shown as both a letter and a name, each mapped from the tier value. The team
        /// XP total is shown because level upgrades draw on it.
        /// </summary>
        private static XObj GeneralInfo(SHero hero)
        {
            return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, "general info")[new XObj[]
            {
                X.Img("ui.frame.metal", null, 1)[new XObj[]
                {
                    X.Img(hero.AssetKey(AssetSize.Normal), null, 1)
                }],
                X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 8, Anchor.MiddleTop, 1, 1, 1, "pirate description")[new XObj[]
                {
                    Txt.AccentLeft(hero.Name(), null),
                    WinBlock.Horizontal(12, Anchor.LeftMiddle)[new XObj[]
                    {
                        Txt.NormalLeft(L.Wnd.Hero.Level, 240),
                        ResInfo.Of("res.level.tiny", hero.Level.NumValue)
                    }],
                    WinBlock.Horizontal(12, Anchor.LeftMiddle)[new XObj[]
                    {
                        Txt.NormalLeft(L.Wnd.Hero.Mastery, 240),
                        X.HDiv(null, null, null, 0, 0, 0, 0, 4, Anchor.LeftMiddle, 1, null)[new XObj[]
                        {
                            ResInfo.Of("res.mastery.tiny", Ext.Map<L, int>(hero.Tier.NumValue, L.Hero.Tier.Letter)),
                            Txt.Accent(Ext.Map<L, int>(hero.Tier.NumValue, L.Hero.Tier.Name))
                        }]
                    }],
                    WinBlock.Horizontal(12, Anchor.LeftMiddle)[new XObj[]
                    {
                        Txt.NormalLeft(L.Wnd.Hero.Teamxp, 240),
                        ResInfo.Of(GameState.OfTypeId(PermanentId.TeamXp))
                    }]
                }]
            }];
        }

        /// <summary>
        /// Panel for the hero level: current level, progress bar, upgrade button and the team XP
        /// still needed.
        /// </summary>
        private static XObj LevelInfo(SHero hero)
        {
            // Button state from four bindings. At max level it is Max. It is Info when XP is
            // needed but the team has none, or when no XP is needed yet the next level is
            // rejected; && binds tighter than ||. Otherwise it is Active. Example: need 50 with 10
            // on hand is Active, so partial XP still allows the upgrade call, while need 50 with 0
            // on hand is Info.
            var buttonState = AFunc<Btn.ButtonState>.Of<bool, int, int, bool>(
                hero.Level.LevelInfo.IsMaxLevel,
                hero.Level.NeedExp,
                GameState.OfTypeId(PermanentId.TeamXp).NumValue,
                hero.Level.LevelInfo.IsNextLevelRejected,
                (isMaxLvl, needXp, hasXp, nextLvlRejected) =>
                {
                    if (isMaxLvl)
                    {
                        return Btn.ButtonState.Max;
                    }
                    if (needXp > 0 && hasXp == 0 || needXp == 0 && nextLvlRejected)
                    {
                        return Btn.ButtonState.Info;
                    }
                    return Btn.ButtonState.Active;
                });

            // The info action shows the next level's main reject. When there is none, it builds a
            // reject entry for team XP with the NeedExp amount, so the dialog always has an entry.
            // The needed-XP counter is hidden at max level.
            return X.ImgSliced("ui.area.light", null, U.Parent, U.Content, 12, 12, 8, 12, Anchor.Middle, 1, "level info")[new XObj[]
            {
                X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                {
                    WinBlock.Horizontal(0, Anchor.Middle)[new XObj[]
                    {
                        Txt.AccentLeft(L.Wnd.Hero.Level, null),
                        ResInfo.Of("res.level.tiny", hero.Level.NumValue)
                    }],
                    WinBlock.Spacer(8),
                    X.ProgressBar(294, AFunc<double>.Of<int, int>(hero.Level.NextLevelExp, hero.Level.Xp, (next, has) =>
                    {
                        // Logs each time the bound progress value is recomputed.
                        Debug.Log("Update lvl " + has + "/" + next);
                        // A zero next-level requirement yields an empty bar instead of a division
                        // by zero. Example: 30 of 120 gives 0.25.
                        return next == 0 ? 0d : (double)has / next;
                    }), 1),
                    WinBlock.Spacer(12),
                    WinBlock.Horizontal(0, Anchor.Middle)[new XObj[]
                    {
                        Btn.WithInfo(
                            L.Btn.Increase,
                            buttonState,
                            () => RpcLock.UpgradeHeroLevel(hero),
                            () => MWindow.MissingMasteryOrLevel(hero.Level,
                                hero.Level.LevelInfo.NextLevelMainReject.Get() ?? new RejectEntry(GameState.OfTypeId(PermanentId.TeamXp), hero.Level.NeedExp.Get())),
                            144,
                            "hero_level_upgrade"),
                        WinBlock.FillSpacer(),
                        X.Div(null, null, Ext.Not(hero.Level.LevelInfo.IsMaxLevel), 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                        {
                            ResInfo.Of("res.xpteam.tiny", hero.Level.NeedExp)
                        }]
                    }]
                }]
            }];
        }

        /// <summary>
        /// Panel for the mastery tier: tier letter, progress toward the next tier, upgrade button
        /// and the tier resource count against its cost.
        /// </summary>
        private static XObj TierInfo(SHero hero)
        {
            STier tier = hero.Tier;
            // Unlike the level panel, only two inputs matter: Max at the top tier, otherwise Info
            // if the next tier is rejected and Active if it is not.
            var buttonState = AFunc<Btn.ButtonState>.Of<bool, bool>(tier.TierInfo.IsMaxLevel, tier.TierInfo.IsNextLevelRejected,
                (isMaxTier, rejected) =>
                {
                    if (isMaxTier)
                    {
                        return Btn.ButtonState.Max;
                    }
                    return rejected ? Btn.ButtonState.Info : Btn.ButtonState.Active;
                });

            // The bar is the tier resource held over the next tier cost, with 0 when the cost is
            // 0. Example: 40 held against 160 fills a quarter. The "held / cost" counter is hidden
            // at the top tier.
            return X.ImgSliced("ui.area.light", null, U.Parent, U.Content, 12, 12, 8, 12, Anchor.Middle, 1, "mastery info")[new XObj[]
            {
                X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                {
                    WinBlock.Horizontal(0, Anchor.Middle)[new XObj[]
                    {
                        Txt.AccentLeft(L.Wnd.Hero.Mastery, null),
                        ResInfo.Of("res.mastery.tiny", Ext.Map<L, int>(tier.NumValue, L.Hero.Tier.Letter))
                    }],
                    WinBlock.Spacer(8),
                    X.ProgressBar(294, AFunc<double>.Of<int, int>(tier.TierResource.NumValue, tier.NextTierCost,
                        (has, cost) => cost == 0 ? 0d : (double)has / cost), 1),
                    WinBlock.Spacer(12),
                    WinBlock.Horizontal(0, Anchor.Middle)[new XObj[]
                    {
                        Btn.WithInfo(
                            L.Btn.Increase,
                            buttonState,
                            () => RpcLock.UpgradeHeroTier(hero),
                            () => MWindow.MissingMasteryOrLevel(tier, tier.TierInfo.NextLevelMainReject.Get()),
                            144,
                            null),
                        WinBlock.FillSpacer(),
                        X.Div(null, null, Ext.Not(tier.TierInfo.IsMaxLevel), 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                        {
                            X.HDiv(null, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
                            {
                                Frame.SmallWithTooltip(tier.TierResource),
                                Txt.Accent(tier.TierResource.ValueFormatted),
                                Txt.Accent(L.Fixed("/")),
                                Txt.Accent(Ext.CastToT(tier.NextTierCost))
                            }]
                        }]
                    }]
                }]
            }];
        }

        /// <summary>
        /// Full skill node in the detail pane: frame that opens skill info, level text, upgrade
        /// button and the requirement area below.
        /// </summary>
        private static XObj MakeSkillNode(SSkill skill)
        {
            // An empty slot shows a blank frame, the Soon0 text and a disabled Improve button,
            // with no bindings.
            if (skill == null)
            {
                return X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                {
                    SkillFrame.Normal(null, null),
                    Txt.Accent(L.Wnd.Soon0),
                    Btn.Disabled(L.Btn.Improve, 144)
                }];
            }

            // Same rule as the tier button: Max at max level, Info when the next level is
            // rejected, Active otherwise.
            var buttonState = AFunc<Btn.ButtonState>.Of<bool, bool>(skill.IsMaxLevel, skill.IsNextLevelRejected,
                (isMax, rejected) =>
                {
                    if (isMax)
                    {
                        return Btn.ButtonState.Max;
                    }
                    return rejected ? Btn.ButtonState.Info : Btn.ButtonState.Active;
                });

            // Level text is blank at level 0. The upgrade button is tagged "hero_skill_upgrade_"
            // plus the skill's type id. The requirement area is a node rebuilt through Ext.MapNode
            // each time NextLevelRejects changes.
            return X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, null)[new XObj[]
            {
                SkillFrame.Normal(skill, () => MWindow.SkillInfo(skill)),
                WinBlock.Spacer(8),
                Txt.Accent(Ext.Map<L, int>(skill.NumValue, lvl => lvl == 0 ? L.Fixed(string.Empty) : (L)lvl)),
                WinBlock.Spacer(8),
                Btn.WithInfo(
                    L.Btn.Increase,
                    buttonState,
                    () => RpcLock.UpgradeHeroSkill(skill),
                    () => MWindow.SkillRequiredResource(skill, skill.NextLevelMainReject.Get()),
                    144,
                    "hero_skill_upgrade_" + skill.TypeId),
                WinBlock.Spacer(12),
                X.Div(U.Parent, U.Content, null, 0, 0, 0, 0, Anchor.Middle, 1, null)[Ext.MapNode<List<RejectEntry>>(skill.NextLevelRejects, v =>
                {
                    // No reject list yields no node, leaving the area empty.
                    if (v == null)
                    {
                        return null;
                    }
                    // If any entry is rejected, only the main reject chosen by
                    // RejectEntry.GetMainReject is shown, under a "required" label.
                    if (v.Any(e => e.Rejected))
                    {
                        var mainReject = RejectEntry.GetMainReject(v);
                        return X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                        {
                            Txt.Accent(L.Wnd.Required),
                            ResInfo.Of(mainReject.Item, mainReject.Needed.GetSingleValue())
                        }];
                    }
                    // With nothing rejected, entries 2 and 3 of the list are shown, so the list
                    // must then hold at least four entries.
                    return X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 8, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                    {
                        ResInfo.Of(v[2].Item, v[2].Needed.GetSingleValue()),
                        ResInfo.Of(v[3].Item, v[3].Needed.GetSingleValue())
                    }];
                })]
            }];
        }

        /// <summary>
        /// Two inventory panels built with the same cell layout. The "skill_item" tag splits
        /// resources between the upper and lower grid, and "hidden" ones are left out of both. Each
        /// cell is bound to its count and appears only while the count is above zero.
        /// </summary>
        private static XObj Inventory()
        {
            return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.Middle, 1, 1, 1, null)[new XObj[]
            {
                Area.Light(null, 262, null)[new XObj[]
                {
                    X.VDiv(U.Parent, U.Parent, null, 0, 0, -4, 0, 4, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                    {
                        Txt.Accent(L.Wnd.Inventory.Skillres),
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[new XObj[]
                        {
                            X.GridDiv(608, U.Content, 7, 64, 92, 8, 0, 12, 0, 24, 12, Anchor.LeftTop)[GameState.ListAll<SResource>()
                                .Where(r => r.LibItem.Tags.Contains("skill_item") && !r.LibItem.Tags.Contains("hidden"))
                                .Select(r => X.VDiv(null, null, Ext.Map<bool, int>(r.NumValue, v => v > 0), 0, 0, 0, 0, 4, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                                {
                                    Frame.SmallWithTooltip(r),
                                    Txt.Accent(Ext.CastToT(r.NumValue))
                                }])
                                .ToArray()]
                        }]
                    }]
                }],
                Area.Light(null, 360, null)[new XObj[]
                {
                    X.VDiv(U.Parent, U.Parent, null, 0, 0, -4, 0, 4, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                    {
                        Txt.Accent(L.Wnd.Inventory.Other),
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[new XObj[]
                        {
                            X.GridDiv(U.Parent, U.Content, 7, 64, 92, 8, 0, 12, 0, 24, 12, Anchor.LeftTop)[GameState.ListAll<SResource>()
                                .Where(r => !r.LibItem.Tags.Contains("skill_item") && !r.LibItem.Tags.Contains("hidden"))
                                .Select(r => X.VDiv(null, null, Ext.Map<bool, int>(r.NumValue, v => v > 0), 0, 0, 0, 0, 4, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                                {
                                    Frame.SmallWithTooltip(r),
                                    Txt.Accent(Ext.CastToT(r.NumValue))
                                }])
                                .ToArray()]
                        }]
                    }]
                }]
            }];
        }

        /// <summary>
        /// Shop tab: every shop item ordered by its library Sort value, laid out three per row in a
        /// scroll box.
        /// </summary>
        private static XObj Lawka()
        {
            return X.Div(U.Parent, U.Parent, null, 12, 12, 12, 12, Anchor.Middle, 1, null)[new XObj[]
            {
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[new XObj[]
                {
                    X.GridDiv(U.Parent, U.Content, 3, 204, 256, 0, 0, 0, 0, 12, 12, Anchor.LeftMiddle)[GameState.ListAll<SShopItem>()
                        .OrderBy(i => i.LibItem.Sort)
                        .Select(i => ShopItem(i.LibItem))
                        .ToArray()]
                }]
            }];
        }

        /// <summary>
        /// One shop card: the reward image with its tooltip, the reward amount on a ribbon, and a
        /// buy button showing the lot cost and the tiny icon of the cost resource.
        /// </summary>
        private static XObj ShopItem(LibraryItemShop item)
        {
            return X.ImgSliced("ui.lawka.frame", null, 200, U.Content, 0, 0, 0, 0, Anchor.Middle, 1, null)[new XObj[]
            {
                X.VDiv(null, null, null, 0, 0, 16, 12, 4, Anchor.Middle, 1, 1, 1, null)[new XObj[]
                {
                    X.Img("ui.frame.ability", null, 1)[new XObj[]
                    {
                        TooltipUtils.WithTooltip(X.Img(GameState.OfTypeId(item.TypeId).AssetKey(AssetSize.Normal), null, 1), item.TypeId, 100)
                    }],
                    X.Img("ui.lawka.ribbon", null, 1)[new XObj[]
                    {
                        Txt.Accent(L.Wnd.Lawka.Amount(item.ResultReward.Amount))
                    }],
                    Btn.LawkaBtn(
                        item.LotCost.Amount,
                        GameState.OfTypeId(item.LotCost.TypeId).AssetKey(AssetSize.Tiny),
                        () =>
                        {
                            // The balance is read when the button is clicked, not when the card is
                            // built, so the check uses the current amount.
                            var available = GameState.OfTypeId(item.LotCost.TypeId).NumValue.Get();
                            // Equal counts as enough. Example: cost 30 with exactly 30 held sends
                            // the purchase through RpcLock.BuyInLawka.
                            if (available >= item.LotCost.Amount)
                            {
                                RpcLock.BuyInLawka(item);
                            }
                            else if (item.LotCost.TypeId == 2)
                            {
                                // Short of the cost, this opens the NoRubies dialog only when the
                                // cost resource's type id is 2; for any other cost resource the
                                // click just logs a message.
                                MWindow.NoRubies();
                            }
                            else
                            {
                                Debug.Log("Unknown resource");
                            }
                        },
                        176)
                }]
            }];
        }
    }
}
