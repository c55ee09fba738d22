/*
 * Defines a read-only tree of nested classes whose only payload is string constants, each naming
 * one key. Every key is the dotted, lower-case path of its member below RK, so
 * RK.Ui.Wnd.Reward.Tape holds "ui.wnd.reward.tape" and RK.Village.Col._31._5.Large holds
 * "village.col._31._5.large". No class holds state or methods, and each has only a private
 * constructor, so the nesting acts purely as a namespace for compile-time values. Callers pick a
 * key by writing out its path with member access, so a mistyped path fails to compile instead of
 * producing a wrong string.
 */
using System;

namespace ui.assetKey {
	/// <summary>
	/// Root of the key tree, with seven top-level branches: Splash, Ui, Village, Res, Coregame,
	/// Mission and Ani. Every member is a const, so the compiler copies each string into the
	/// calling code. A changed value therefore reaches callers in another assembly only after they
	/// are rebuilt. Because the keys are constants, they can also appear in switch case labels and
	/// attribute arguments.
	/// </summary>
	public class RK {
		/// <summary>
		/// The private constructor stops code outside the type from writing new RK(). Each nested
		/// class repeats the same pattern, so no instance of any type in this tree can be created
		/// from outside it, and the constants are reached through the type name alone.
		/// </summary>
		private RK() {}

		/// <summary>
		/// Splash keys all begin with "splash." and never equal a Ui key, even where the rest of
		/// the path matches. RK.Splash.Btn.Close is "splash.btn.close", while RK.Ui.Btn.Close is
		/// "ui.btn.close". A caller must pick the branch whose prefix it needs, because the two
		/// strings compare unequal.
		/// </summary>
		public class Splash {
			/// <summary>
			/// Screen sits directly on Splash, so its key has two segments. Keys in this tree range
			/// from two segments, as here, to five under Village.Col, Res.Player.Stat and
			/// Mission.Map.Icon.
			/// </summary>
			public const string Screen = "splash.screen";
			private Splash() {}

			/// <summary>
			/// Splash.Btn has only Close and Green, a subset of the nine names in Ui.Btn. Writing
			/// RK.Splash.Btn.Blue does not compile.
			/// </summary>
			public class Btn {
				public const string Close = "splash.btn.close";
				public const string Green = "splash.btn.green";
				private Btn() {}

			}

			public class Wnd {
				public const string Simple = "splash.wnd.simple";
				private Wnd() {}

			}

			/// <summary>
			/// Progressbar has no constants of its own, only the Clear and Full groups, so
			/// "splash.progressbar" is never a complete key. The same holds for every class here
			/// without const members, such as Ui.Marginal, Village.Col, Res.Bonus and
			/// Mission.Map.Icon.
			/// </summary>
			public class Progressbar {
				private Progressbar() {}

				/// <summary>
				/// Clear and Full each carry Left, Center and Right, which gives six progress-bar
				/// keys in this branch. Ui.Progressbar repeats the same six under the "ui." prefix,
				/// so "splash.progressbar.clear.left" and "ui.progressbar.clear.left" differ only
				/// in their first segment.
				/// </summary>
				public class Clear {
					public const string Right = "splash.progressbar.clear.right";
					public const string Center = "splash.progressbar.clear.center";
					public const string Left = "splash.progressbar.clear.left";
					private Clear() {}

				}

				/// <summary>
				/// Full has the same three members as Clear, so changing the class name is enough
				/// to move from one set to the other. RK.Splash.Progressbar.Full.Center gives
				/// "splash.progressbar.full.center".
				/// </summary>
				public class Full {
					public const string Right = "splash.progressbar.full.right";
					public const string Center = "splash.progressbar.full.center";
					public const string Left = "splash.progressbar.full.left";
					private Full() {}

				}

			}

		}

		/// <summary>
		/// Ui is the largest top-level branch. Its Wnd, Btn and Progressbar groups share member
		/// names with Splash, but none of their values match because of the prefix.
		/// </summary>
		public class Ui {
			/// <summary>
			/// Hand and Spinner are two-segment keys placed directly on Ui. "ui.hand" is a
			/// different string from Tutor.Hand's "ui.tutor.hand".
			/// </summary>
			public const string Hand = "ui.hand";
			public const string Spinner = "ui.spinner";
			private Ui() {}

			/// <summary>
			/// Rating has five keys, and no other key in the tree begins with "ui.rating.". A
			/// prefix test on that string therefore matches exactly these five.
			/// </summary>
			public class Rating {
				public const string Menu = "ui.rating.menu";
				public const string Period = "ui.rating.period";
				public const string Back = "ui.rating.back";
				public const string Greenlight = "ui.rating.greenlight";
				public const string Menuarrow = "ui.rating.menuarrow";
				private Rating() {}

			}

			/// <summary>
			/// Wnd carries four window keys of its own plus two nested groups. Ui.Wnd.Simple
			/// ("ui.wnd.simple") and Splash.Wnd.Simple ("splash.wnd.simple") are distinct strings.
			/// </summary>
			public class Wnd {
				public const string Tabbed = "ui.wnd.tabbed";
				public const string Stitch = "ui.wnd.stitch";
				public const string Simple = "ui.wnd.simple";
				public const string Untabbed = "ui.wnd.untabbed";
				private Wnd() {}

				/// <summary>
				/// Reward adds six keys one level below Wnd's own four. "ui.wnd.reward.top" has
				/// four segments, against three for "ui.wnd.tabbed".
				/// </summary>
				public class Reward {
					public const string Tape = "ui.wnd.reward.tape";
					public const string Victory = "ui.wnd.reward.victory";
					public const string Pane = "ui.wnd.reward.pane";
					public const string Bottom = "ui.wnd.reward.bottom";
					public const string Top = "ui.wnd.reward.top";
					public const string Defeat = "ui.wnd.reward.defeat";
					private Reward() {}

				}

				/// <summary>
				/// Tab holds three keys. As in every group, the order in which the constants are
				/// declared has no effect on their values.
				/// </summary>
				public class Tab {
					public const string Active = "ui.wnd.tab.active";
					public const string Anchor = "ui.wnd.tab.anchor";
					public const string Nonactive = "ui.wnd.tab.nonactive";
					private Tab() {}

				}

			}

			/// <summary>
			/// Marginal has no constants, only Header and Footer, each with a single Back key. The
			/// two values, "ui.marginal.header.back" and "ui.marginal.footer.back", differ only in
			/// their third segment, and both differ from Ui.Btn.Back ("ui.btn.back").
			/// </summary>
			public class Marginal {
				private Marginal() {}

				public class Header {
					public const string Back = "ui.marginal.header.back";
					private Header() {}

				}

				public class Footer {
					public const string Back = "ui.marginal.footer.back";
					private Footer() {}

				}

			}

			/// <summary>
			/// Frame holds eight keys, and underscores in member names carry into the value
			/// unchanged. Wood_hero becomes "ui.frame.wood_hero", not "ui.frame.wood.hero", and
			/// stays distinct from Wood ("ui.frame.wood"). "ui.frame.small" is a plain-text prefix
			/// of "ui.frame.small2", so a raw StartsWith test on the former also matches the
			/// latter.
			/// </summary>
			public class Frame {
				public const string Wood_hero = "ui.frame.wood_hero";
				public const string Piratename = "ui.frame.piratename";
				public const string Ability = "ui.frame.ability";
				public const string Metal = "ui.frame.metal";
				public const string Wood = "ui.frame.wood";
				public const string Small2 = "ui.frame.small2";
				public const string Small = "ui.frame.small";
				public const string Green = "ui.frame.green";
				private Frame() {}

			}

			/// <summary>
			/// Lawka's eight keys follow the same lower-casing rule, so Topframe becomes
			/// "ui.lawka.topframe". Lawka also has a constant named Frame. Inside Lawka, the simple
			/// name Frame therefore binds to that string rather than the Ui.Frame class, and code
			/// placed there would have to qualify the class name.
			/// </summary>
			public class Lawka {
				public const string Strikeout = "ui.lawka.strikeout";
				public const string Hit = "ui.lawka.hit";
				public const string Frame = "ui.lawka.frame";
				public const string Sale = "ui.lawka.sale";
				public const string Discount = "ui.lawka.discount";
				public const string Hot = "ui.lawka.hot";
				public const string Topframe = "ui.lawka.topframe";
				public const string Ribbon = "ui.lawka.ribbon";
				private Lawka() {}

			}

			/// <summary>
			/// Marker holds nine keys. RK.Mission.Marker is a separate class whose Check value is
			/// "mission.marker.check", so the two Check constants compare unequal despite sharing a
			/// name.
			/// </summary>
			public class Marker {
				public const string Info = "ui.marker.info";
				public const string Exclaim = "ui.marker.exclaim";
				public const string Star = "ui.marker.star";
				public const string Max = "ui.marker.max";
				public const string Mission = "ui.marker.mission";
				public const string Next = "ui.marker.next";
				public const string Continue = "ui.marker.continue";
				public const string New = "ui.marker.new";
				public const string Check = "ui.marker.check";
				private Marker() {}

			}

			/// <summary>
			/// Btn holds nine keys, including the two names found in Splash.Btn (Close and Green).
			/// Its values still never equal the Splash ones, because they begin with "ui.btn."
			/// instead of "splash.btn.".
			/// </summary>
			public class Btn {
				public const string Blue = "ui.btn.blue";
				public const string Down = "ui.btn.down";
				public const string Up = "ui.btn.up";
				public const string Back = "ui.btn.back";
				public const string Dark = "ui.btn.dark";
				public const string Green = "ui.btn.green";
				public const string Close = "ui.btn.close";
				public const string Plus = "ui.btn.plus";
				public const string Minus = "ui.btn.minus";
				private Btn() {}

			}

			/// <summary>
			/// Bar and Area both have Dark and Light members. "ui.bar.dark" and "ui.area.dark"
			/// differ in their second segment, so each class yields its own pair of keys.
			/// </summary>
			public class Bar {
				public const string Dark = "ui.bar.dark";
				public const string Light = "ui.bar.light";
				private Bar() {}

			}

			/// <summary>
			/// Area adds Popup and Bubble to its Dark and Light keys, four in all.
			/// </summary>
			public class Area {
				public const string Dark = "ui.area.dark";
				public const string Light = "ui.area.light";
				public const string Popup = "ui.area.popup";
				public const string Bubble = "ui.area.bubble";
				private Area() {}

			}

			/// <summary>
			/// Settings has one direct key, Facebook ("ui.settings.facebook"), and two nested
			/// groups, so its keys have three or four segments.
			/// </summary>
			public class Settings {
				public const string Facebook = "ui.settings.facebook";
				private Settings() {}

				/// <summary>
				/// Lang holds four separate keys. En and Us give "ui.settings.lang.en" and
				/// "ui.settings.lang.us", so a lookup for one never matches the other.
				/// </summary>
				public class Lang {
					public const string Ru = "ui.settings.lang.ru";
					public const string En = "ui.settings.lang.en";
					public const string Es = "ui.settings.lang.es";
					public const string Us = "ui.settings.lang.us";
					private Lang() {}

				}

				/// <summary>
				/// Gear offers Small and Normal, the same member names as Ui.Lock. Its values sit
				/// one level deeper, as in "ui.settings.gear.small" against "ui.lock.small".
				/// </summary>
				public class Gear {
					public const string Small = "ui.settings.gear.small";
					public const string Normal = "ui.settings.gear.normal";
					private Gear() {}

				}

			}

			/// <summary>
			/// Repeats the six-key layout of Splash.Progressbar under the "ui." prefix. The two are
			/// separate classes, so adding a member to one does not add it to the other.
			/// </summary>
			public class Progressbar {
				private Progressbar() {}

				public class Clear {
					public const string Right = "ui.progressbar.clear.right";
					public const string Center = "ui.progressbar.clear.center";
					public const string Left = "ui.progressbar.clear.left";
					private Clear() {}

				}

				public class Full {
					public const string Right = "ui.progressbar.full.right";
					public const string Center = "ui.progressbar.full.center";
					public const string Left = "ui.progressbar.full.left";
					private Full() {}

				}

			}

			/// <summary>
			/// Tutor has Arrow and Hand. Which of the two hand keys a caller gets depends only on
			/// whether it writes RK.Ui.Hand or RK.Ui.Tutor.Hand.
			/// </summary>
			public class Tutor {
				public const string Arrow = "ui.tutor.arrow";
				public const string Hand = "ui.tutor.hand";
				private Tutor() {}

			}

			/// <summary>
			/// Nav's six keys all share the "ui.nav." prefix. Its Map member is a string, while
			/// RK.Mission.Map is a class; they live in different scopes and never clash.
			/// </summary>
			public class Nav {
				public const string Clan = "ui.nav.clan";
				public const string Map = "ui.nav.map";
				public const string Fort = "ui.nav.fort";
				public const string Shiplog = "ui.nav.shiplog";
				public const string Team = "ui.nav.team";
				public const string Quests = "ui.nav.quests";
				private Nav() {}

			}

			/// <summary>
			/// Shade keeps the digits of its member names verbatim in the values. White00 becomes
			/// "ui.shade.white00" and White100 becomes "ui.shade.white100", so the leading zeros
			/// are part of the key.
			/// </summary>
			public class Shade {
				public const string White00 = "ui.shade.white00";
				public const string White100 = "ui.shade.white100";
				public const string Black50 = "ui.shade.black50";
				private Shade() {}

			}

			/// <summary>
			/// Lock gives "ui.lock.small" and "ui.lock.normal". RK.Mission.Map.Lock is a separate
			/// class with different members (Canunlock and Locked).
			/// </summary>
			public class Lock {
				public const string Small = "ui.lock.small";
				public const string Normal = "ui.lock.normal";
				private Lock() {}

			}

		}

		/// <summary>
		/// Village has eight direct two-segment keys plus the Misc and Col groups. Level_bar keeps
		/// its underscore, giving "village.level_bar".
		/// </summary>
		public class Village {
			public const string Clouds = "village.clouds";
			public const string Reflection = "village.reflection";
			public const string Sun = "village.sun";
			public const string Foam = "village.foam";
			public const string Level_bar = "village.level_bar";
			public const string Sea = "village.sea";
			public const string Rock = "village.rock";
			public const string Sky = "village.sky";
			private Village() {}

			/// <summary>
			/// Misc holds a single key, "village.misc.dingy".
			/// </summary>
			public class Misc {
				public const string Dingy = "village.misc.dingy";
				private Misc() {}

			}

			/// <summary>
			/// Col has no constants of its own. It nests four numbered groups (_31, _27, _12 and
			/// _29), each with six subgroups _0 to _5 holding Large and Normal, for 4 × 6 × 2 = 48
			/// keys. C# identifiers cannot begin with a digit, so each numeric segment has a
			/// leading underscore, and the underscore is kept in the value, as in
			/// "village.col._12._0.normal".
			/// </summary>
			public class Col {
				private Col() {}

				/// <summary>
				/// Each numbered group declares its subgroups from _5 down to _0; the order has no
				/// effect on values. A subgroup outside that range, such as _31._6, does not
				/// compile.
				/// </summary>
				public class _31 {
					private _31() {}

					/// <summary>
					/// Each leaf class in Col holds exactly the Large/Normal pair. The leaf name _5
					/// appears under all four numbered groups, so the outer number must always be
					/// written to pick one: RK.Village.Col._31._5.Large is
					/// "village.col._31._5.large".
					/// </summary>
					public class _5 {
						public const string Large = "village.col._31._5.large";
						public const string Normal = "village.col._31._5.normal";
						private _5() {}

					}

					public class _4 {
						public const string Large = "village.col._31._4.large";
						public const string Normal = "village.col._31._4.normal";
						private _4() {}

					}

					public class _3 {
						public const string Large = "village.col._31._3.large";
						public const string Normal = "village.col._31._3.normal";
						private _3() {}

					}

					public class _2 {
						public const string Large = "village.col._31._2.large";
						public const string Normal = "village.col._31._2.normal";
						private _2() {}

					}

					public class _1 {
						public const string Large = "village.col._31._1.large";
						public const string Normal = "village.col._31._1.normal";
						private _1() {}

					}

					public class _0 {
						public const string Large = "village.col._31._0.large";
						public const string Normal = "village.col._31._0.normal";
						private _0() {}

					}

				}

				/// <summary>
				/// _27 repeats the layout of _31 with "_27" as the third segment, so
				/// RK.Village.Col._27._3.Normal is "village.col._27._3.normal".
				/// </summary>
				public class _27 {
					private _27() {}

					public class _5 {
						public const string Large = "village.col._27._5.large";
						public const string Normal = "village.col._27._5.normal";
						private _5() {}

					}

					public class _4 {
						public const string Large = "village.col._27._4.large";
						public const string Normal = "village.col._27._4.normal";
						private _4() {}

					}

					public class _3 {
						public const string Large = "village.col._27._3.large";
						public const string Normal = "village.col._27._3.normal";
						private _3() {}

					}

					public class _2 {
						public const string Large = "village.col._27._2.large";
						public const string Normal = "village.col._27._2.normal";
						private _2() {}

					}

					public class _1 {
						public const string Large = "village.col._27._1.large";
						public const string Normal = "village.col._27._1.normal";
						private _1() {}

					}

					public class _0 {
						public const string Large = "village.col._27._0.large";
						public const string Normal = "village.col._27._0.normal";
						private _0() {}

					}

				}

				/// <summary>
				/// _12 follows the same six-by-two layout, and all its keys begin with
				/// "village.col._12.".
				/// </summary>
				public class _12 {
					private _12() {}

					public class _5 {
						public const string Large = "village.col._12._5.large";
						public const string Normal = "village.col._12._5.normal";
						private _5() {}

					}

					public class _4 {
						public const string Large = "village.col._12._4.large";
						public const string Normal = "village.col._12._4.normal";
						private _4() {}

					}

					public class _3 {
						public const string Large = "village.col._12._3.large";
						public const string Normal = "village.col._12._3.normal";
						private _3() {}

					}

					public class _2 {
						public const string Large = "village.col._12._2.large";
						public const string Normal = "village.col._12._2.normal";
						private _2() {}

					}

					public class _1 {
						public const string Large = "village.col._12._1.large";
						public const string Normal = "village.col._12._1.normal";
						private _1() {}

					}

					public class _0 {
						public const string Large = "village.col._12._0.large";
						public const string Normal = "village.col._12._0.normal";
						private _0() {}

					}

				}

				/// <summary>
				/// _29 is the fourth numbered group. As with the others, naming a group or subgroup
				/// that does not exist fails at compile time instead of yielding a wrong key.
				/// </summary>
				public class _29 {
					private _29() {}

					public class _5 {
						public const string Large = "village.col._29._5.large";
						public const string Normal = "village.col._29._5.normal";
						private _5() {}

					}

					public class _4 {
						public const string Large = "village.col._29._4.large";
						public const string Normal = "village.col._29._4.normal";
						private _4() {}

					}

					public class _3 {
						public const string Large = "village.col._29._3.large";
						public const string Normal = "village.col._29._3.normal";
						private _3() {}

					}

					public class _2 {
						public const string Large = "village.col._29._2.large";
						public const string Normal = "village.col._29._2.normal";
						private _2() {}

					}

					public class _1 {
						public const string Large = "village.col._29._1.large";
						public const string Normal = "village.col._29._1.normal";
						private _1() {}

					}

					public class _0 {
						public const string Large = "village.col._29._0.large";
						public const string Normal = "village.col._29._0.normal";
						private _0() {}

					}

				}

			}

		}

		/// <summary>
		/// Res holds only nested groups, and the size names differ from group to group, so a size
		/// valid in one group may not exist in another. Gold, Food and Gem have Small, Header, Tiny
		/// and Normal. Playerlevel lacks Normal. Xp, Level, Mastery, Xpteam and the numbered groups
		/// have only Small and Tiny. Skill groups have Small, Smaller and Normal, while the Bonus,
		/// Collection and Player.Stat groups have Small alone.
		/// </summary>
		public class Res {
			private Res() {}

			/// <summary>
			/// Playerlevel offers Small, Header and Tiny. RK.Res.Playerlevel.Normal does not exist,
			/// so code written against Gold's four-size set will not compile when moved to this
			/// group.
			/// </summary>
			public class Playerlevel {
				public const string Small = "res.playerlevel.small";
				public const string Header = "res.playerlevel.header";
				public const string Tiny = "res.playerlevel.tiny";
				private Playerlevel() {}

			}

			/// <summary>
			/// Gold carries all four sizes used in this branch, and "res.gold.header" and
			/// "res.gold.normal" are separate keys.
			/// </summary>
			public class Gold {
				public const string Small = "res.gold.small";
				public const string Header = "res.gold.header";
				public const string Tiny = "res.gold.tiny";
				public const string Normal = "res.gold.normal";
				private Gold() {}

			}

			/// <summary>
			/// Bonus has no constants itself; Armor, Attack and Health each hold only Small. Armor
			/// also appears under Res.Player.Stat and Res.Skill, and Health under Res.Player.Stat.
			/// The different paths keep the strings unequal, as with "res.bonus.armor.small"
			/// against "res.player.stat.armor.small".
			/// </summary>
			public class Bonus {
				private Bonus() {}

				public class Armor {
					public const string Small = "res.bonus.armor.small";
					private Armor() {}

				}

				public class Attack {
					public const string Small = "res.bonus.attack.small";
					private Attack() {}

				}

				public class Health {
					public const string Small = "res.bonus.health.small";
					private Health() {}

				}

			}

			/// <summary>
			/// Collection holds twenty one-key groups, five for each of the name prefixes Shop_,
			/// Altar_, Light_ and Drug_. Each value is "res.collection.", then the lower-cased
			/// class name, then ".small". For example, Drug_recipes gives
			/// "res.collection.drug_recipes.small".
			/// </summary>
			public class Collection {
				private Collection() {}

				public class Shop_skin {
					public const string Small = "res.collection.shop_skin.small";
					private Shop_skin() {}

				}

				public class Altar_skull {
					public const string Small = "res.collection.altar_skull.small";
					private Altar_skull() {}

				}

				public class Light_mirror {
					public const string Small = "res.collection.light_mirror.small";
					private Light_mirror() {}

				}

				public class Light_paint {
					public const string Small = "res.collection.light_paint.small";
					private Light_paint() {}

				}

				public class Shop_bags {
					public const string Small = "res.collection.shop_bags.small";
					private Shop_bags() {}

				}

				public class Altar_candle {
					public const string Small = "res.collection.altar_candle.small";
					private Altar_candle() {}

				}

				public class Shop_rope {
					public const string Small = "res.collection.shop_rope.small";
					private Shop_rope() {}

				}

				public class Drug_tools {
					public const string Small = "res.collection.drug_tools.small";
					private Drug_tools() {}

				}

				public class Shop_powder {
					public const string Small = "res.collection.shop_powder.small";
					private Shop_powder() {}

				}

				public class Drug_tamb {
					public const string Small = "res.collection.drug_tamb.small";
					private Drug_tamb() {}

				}

				public class Altar_wheel {
					public const string Small = "res.collection.altar_wheel.small";
					private Altar_wheel() {}

				}

				public class Light_bell {
					public const string Small = "res.collection.light_bell.small";
					private Light_bell() {}

				}

				public class Drug_hay {
					public const string Small = "res.collection.drug_hay.small";
					private Drug_hay() {}

				}

				public class Drug_recipes {
					public const string Small = "res.collection.drug_recipes.small";
					private Drug_recipes() {}

				}

				public class Shop_flasks {
					public const string Small = "res.collection.shop_flasks.small";
					private Shop_flasks() {}

				}

				public class Altar_ancor {
					public const string Small = "res.collection.altar_ancor.small";
					private Altar_ancor() {}

				}

				public class Light_lamp {
					public const string Small = "res.collection.light_lamp.small";
					private Light_lamp() {}

				}

				public class Drug_grass {
					public const string Small = "res.collection.drug_grass.small";
					private Drug_grass() {}

				}

				public class Light_lens {
					public const string Small = "res.collection.light_lens.small";
					private Light_lens() {}

				}

				public class Altar_horn {
					public const string Small = "res.collection.altar_horn.small";
					private Altar_horn() {}

				}

			}

			/// <summary>
			/// Player has no constants; its only child, Stat, holds the stat groups.
			/// </summary>
			public class Player {
				private Player() {}

				/// <summary>
				/// Stat has fourteen groups, each holding only Small, which makes five-segment keys
				/// such as "res.player.stat.attack_speed.small" and
				/// "res.player.stat.crit_damage.small".
				/// </summary>
				public class Stat {
					private Stat() {}

					public class Attack_speed {
						public const string Small = "res.player.stat.attack_speed.small";
						private Attack_speed() {}

					}

					public class Dodge {
						public const string Small = "res.player.stat.dodge.small";
						private Dodge() {}

					}

					public class Agility {
						public const string Small = "res.player.stat.agility.small";
						private Agility() {}

					}

					public class Crit_chance {
						public const string Small = "res.player.stat.crit_chance.small";
						private Crit_chance() {}

					}

					public class Armor {
						public const string Small = "res.player.stat.armor.small";
						private Armor() {}

					}

					public class Move_speed {
						public const string Small = "res.player.stat.move_speed.small";
						private Move_speed() {}

					}

					public class Strenght {
						public const string Small = "res.player.stat.strenght.small";
						private Strenght() {}

					}

					public class Anti_dodge {
						public const string Small = "res.player.stat.anti_dodge.small";
						private Anti_dodge() {}

					}

					public class Stamina {
						public const string Small = "res.player.stat.stamina.small";
						private Stamina() {}

					}

					public class Health {
						public const string Small = "res.player.stat.health.small";
						private Health() {}

					}

					public class Dpa {
						public const string Small = "res.player.stat.dpa.small";
						private Dpa() {}

					}

					public class Ignor_armor {
						public const string Small = "res.player.stat.ignor_armor.small";
						private Ignor_armor() {}

					}

					public class Anti_crit {
						public const string Small = "res.player.stat.anti_crit.small";
						private Anti_crit() {}

					}

					public class Crit_damage {
						public const string Small = "res.player.stat.crit_damage.small";
						private Crit_damage() {}

					}

				}

			}

			/// <summary>
			/// Food has the same four sizes as Gold, so changing only the class name switches the
			/// resource and keeps the size: RK.Res.Food.Tiny is "res.food.tiny".
			/// </summary>
			public class Food {
				public const string Small = "res.food.small";
				public const string Header = "res.food.header";
				public const string Tiny = "res.food.tiny";
				public const string Normal = "res.food.normal";
				private Food() {}

			}

			/// <summary>
			/// Skill has twelve groups, each with Small, Smaller and Normal, for 36 keys in all.
			/// There is no Tiny or Header size here, so a size chosen for a Gold key may not carry
			/// over.
			/// </summary>
			public class Skill {
				private Skill() {}

				/// <summary>
				/// Hp_plus keeps its underscore, as in "res.skill.hp_plus.smaller". Dodge,
				/// Anti_dodge, Armor and Anti_crit also appear under Res.Player.Stat, but the
				/// differing paths keep every value distinct.
				/// </summary>
				public class Hp_plus {
					public const string Small = "res.skill.hp_plus.small";
					public const string Smaller = "res.skill.hp_plus.smaller";
					public const string Normal = "res.skill.hp_plus.normal";
					private Hp_plus() {}

				}

				public class Dodge {
					public const string Small = "res.skill.dodge.small";
					public const string Smaller = "res.skill.dodge.smaller";
					public const string Normal = "res.skill.dodge.normal";
					private Dodge() {}

				}

				public class Anti_dodge {
					public const string Small = "res.skill.anti_dodge.small";
					public const string Smaller = "res.skill.anti_dodge.smaller";
					public const string Normal = "res.skill.anti_dodge.normal";
					private Anti_dodge() {}

				}

				public class Spy {
					public const string Small = "res.skill.spy.small";
					public const string Smaller = "res.skill.spy.smaller";
					public const string Normal = "res.skill.spy.normal";
					private Spy() {}

				}

				public class Armor {
					public const string Small = "res.skill.armor.small";
					public const string Smaller = "res.skill.armor.smaller";
					public const string Normal = "res.skill.armor.normal";
					private Armor() {}

				}

				public class Heal {
					public const string Small = "res.skill.heal.small";
					public const string Smaller = "res.skill.heal.smaller";
					public const string Normal = "res.skill.heal.normal";
					private Heal() {}

				}

				public class Cap {
					public const string Small = "res.skill.cap.small";
					public const string Smaller = "res.skill.cap.smaller";
					public const string Normal = "res.skill.cap.normal";
					private Cap() {}

				}

				public class Crit_plus {
					public const string Small = "res.skill.crit_plus.small";
					public const string Smaller = "res.skill.crit_plus.smaller";
					public const string Normal = "res.skill.crit_plus.normal";
					private Crit_plus() {}

				}

				public class Damage {
					public const string Small = "res.skill.damage.small";
					public const string Smaller = "res.skill.damage.smaller";
					public const string Normal = "res.skill.damage.normal";
					private Damage() {}

				}

				public class Flame {
					public const string Small = "res.skill.flame.small";
					public const string Smaller = "res.skill.flame.smaller";
					public const string Normal = "res.skill.flame.normal";
					private Flame() {}

				}

				public class Stun {
					public const string Small = "res.skill.stun.small";
					public const string Smaller = "res.skill.stun.smaller";
					public const string Normal = "res.skill.stun.normal";
					private Stun() {}

				}

				public class Anti_crit {
					public const string Small = "res.skill.anti_crit.small";
					public const string Smaller = "res.skill.anti_crit.smaller";
					public const string Normal = "res.skill.anti_crit.normal";
					private Anti_crit() {}

				}

			}

			/// <summary>
			/// _276 and the other numbered Res groups (_63, _13, _64, _10, _24 and _23) use the
			/// same leading-underscore rule as Village.Col, giving values such as "res._276.small"
			/// and "res._276.tiny". They offer only Small and Tiny.
			/// </summary>
			public class _276 {
				public const string Small = "res._276.small";
				public const string Tiny = "res._276.tiny";
				private _276() {}

			}

			/// <summary>
			/// Xp and Xpteam are separate groups. "res.xp" is a plain-text prefix of "res.xpteam",
			/// so a raw StartsWith test on "res.xp" would match keys from both groups.
			/// </summary>
			public class Xp {
				public const string Small = "res.xp.small";
				public const string Tiny = "res.xp.tiny";
				private Xp() {}

			}

			/// <summary>
			/// Gem has the same four sizes as Gold, so RK.Res.Gem.Header is "res.gem.header".
			/// </summary>
			public class Gem {
				public const string Small = "res.gem.small";
				public const string Header = "res.gem.header";
				public const string Tiny = "res.gem.tiny";
				public const string Normal = "res.gem.normal";
				private Gem() {}

			}

			/// <summary>
			/// Level ("res.level.*") and Playerlevel ("res.playerlevel.*") are different groups
			/// with different size sets; Level has only Small and Tiny.
			/// </summary>
			public class Level {
				public const string Small = "res.level.small";
				public const string Tiny = "res.level.tiny";
				private Level() {}

			}

			public class Mastery {
				public const string Small = "res.mastery.small";
				public const string Tiny = "res.mastery.tiny";
				private Mastery() {}

			}

			public class Xpteam {
				public const string Small = "res.xpteam.small";
				public const string Tiny = "res.xpteam.tiny";
				private Xpteam() {}

			}

			/// <summary>
			/// The numbered groups are declared in no numeric order (_63, _13, _64, _10, _24, _23),
			/// which has no effect on any value.
			/// </summary>
			public class _63 {
				public const string Small = "res._63.small";
				public const string Tiny = "res._63.tiny";
				private _63() {}

			}

			public class _13 {
				public const string Small = "res._13.small";
				public const string Tiny = "res._13.tiny";
				private _13() {}

			}

			public class _64 {
				public const string Small = "res._64.small";
				public const string Tiny = "res._64.tiny";
				private _64() {}

			}

			public class _10 {
				public const string Small = "res._10.small";
				public const string Tiny = "res._10.tiny";
				private _10() {}

			}

			public class _24 {
				public const string Small = "res._24.small";
				public const string Tiny = "res._24.tiny";
				private _24() {}

			}

			public class _23 {
				public const string Small = "res._23.small";
				public const string Tiny = "res._23.tiny";
				private _23() {}

			}

		}

		/// <summary>
		/// Coregame has four direct keys (Zoom, Skillbar, Border and Target) and four nested
		/// groups: Enemy, Ability, Attribute and Tile.
		/// </summary>
		public class Coregame {
			public const string Zoom = "coregame.zoom";
			public const string Skillbar = "coregame.skillbar";
			public const string Border = "coregame.border";
			public const string Target = "coregame.target";
			private Coregame() {}

			/// <summary>
			/// Enemy holds ten direct keys and four nested groups. The nested class Small repeats
			/// the ten names with an extra "small" segment. RK.Coregame.Enemy.Blue_range is
			/// "coregame.enemy.blue_range", while RK.Coregame.Enemy.Small.Blue_range is
			/// "coregame.enemy.small.blue_range".
			/// </summary>
			public class Enemy {
				public const string Blue = "coregame.enemy.blue";
				public const string Shark = "coregame.enemy.shark";
				public const string Blue_range = "coregame.enemy.blue_range";
				public const string Green_range_plus = "coregame.enemy.green_range_plus";
				public const string Green_range = "coregame.enemy.green_range";
				public const string Green = "coregame.enemy.green";
				public const string Green_plus = "coregame.enemy.green_plus";
				public const string Chick = "coregame.enemy.chick";
				public const string Guy = "coregame.enemy.guy";
				public const string White = "coregame.enemy.white";
				private Enemy() {}

				/// <summary>
				/// Smoke and Pyro each offer Small and Normal as constants, while under Enemy the
				/// name Small is itself a class. Inside Smoke or Pyro, the simple name Small binds
				/// to the local constant, not to Enemy.Small.
				/// </summary>
				public class Smoke {
					public const string Small = "coregame.enemy.smoke.small";
					public const string Normal = "coregame.enemy.smoke.normal";
					private Smoke() {}

				}

				public class Pyro {
					public const string Small = "coregame.enemy.pyro.small";
					public const string Normal = "coregame.enemy.pyro.normal";
					private Pyro() {}

				}

				/// <summary>
				/// Small mirrors the ten Enemy constants one for one; only the declaration order
				/// differs, which has no effect on the values. The two lists are kept in step by
				/// hand, so adding a key to one class does not add it to the other.
				/// </summary>
				public class Small {
					public const string Blue = "coregame.enemy.small.blue";
					public const string Shark = "coregame.enemy.small.shark";
					public const string Blue_range = "coregame.enemy.small.blue_range";
					public const string Green_range_plus = "coregame.enemy.small.green_range_plus";
					public const string Green = "coregame.enemy.small.green";
					public const string Green_plus = "coregame.enemy.small.green_plus";
					public const string Green_range = "coregame.enemy.small.green_range";
					public const string Chick = "coregame.enemy.small.chick";
					public const string Guy = "coregame.enemy.small.guy";
					public const string White = "coregame.enemy.small.white";
					private Small() {}

				}

				/// <summary>
				/// Health pairs Small and Normal. "coregame.enemy.health.small" never collides with
				/// the "coregame.enemy.small.*" keys, because the segments come in a different
				/// order.
				/// </summary>
				public class Health {
					public const string Small = "coregame.enemy.health.small";
					public const string Normal = "coregame.enemy.health.normal";
					private Health() {}

				}

			}

			/// <summary>
			/// Ability holds two keys under "coregame.ability.". Its Plus is unrelated to the Enemy
			/// names ending in _plus, which carry an underscore rather than a dot.
			/// </summary>
			public class Ability {
				public const string Bar = "coregame.ability.bar";
				public const string Plus = "coregame.ability.plus";
				private Ability() {}

			}

			/// <summary>
			/// Inside RK.Coregame and its nested types, the simple name Attribute refers to this
			/// class, not to System.Attribute from the using directive. Code added there that needs
			/// the system type must write System.Attribute.
			/// </summary>
			public class Attribute {
				public const string Armor = "coregame.attribute.armor";
				public const string Health = "coregame.attribute.health";
				public const string Attack = "coregame.attribute.attack";
				public const string Burn = "coregame.attribute.burn";
				public const string Stun = "coregame.attribute.stun";
				private Attribute() {}

			}

			/// <summary>
			/// Tile holds seven direct keys plus Closed and Open. Its Sea constant
			/// ("coregame.tile.sea") is a different string from the numbered sea keys in both
			/// nested groups, such as "coregame.tile.closed.sea01".
			/// </summary>
			public class Tile {
				public const string Potion = "coregame.tile.potion";
				public const string Hero = "coregame.tile.hero";
				public const string Sea = "coregame.tile.sea";
				public const string Wall = "coregame.tile.wall";
				public const string Mine = "coregame.tile.mine";
				public const string Chest = "coregame.tile.chest";
				public const string Fog = "coregame.tile.fog";
				private Tile() {}

				/// <summary>
				/// Closed names its keys Sea01 to Sea08 with two digits, so the values carry the
				/// leading zero, as in "coregame.tile.closed.sea01". Sea08 is declared first, which
				/// has no effect.
				/// </summary>
				public class Closed {
					public const string Sea08 = "coregame.tile.closed.sea08";
					public const string Sea01 = "coregame.tile.closed.sea01";
					public const string Sea02 = "coregame.tile.closed.sea02";
					public const string Sea03 = "coregame.tile.closed.sea03";
					public const string Sea04 = "coregame.tile.closed.sea04";
					public const string Sea05 = "coregame.tile.closed.sea05";
					public const string Sea06 = "coregame.tile.closed.sea06";
					public const string Sea07 = "coregame.tile.closed.sea07";
					private Closed() {}

				}

				/// <summary>
				/// Open has only Sea01 to Sea04, and RK.Coregame.Tile.Open.Sea05 does not exist.
				/// Code that steps through Closed's eight keys and Open's four needs a separate
				/// bound for each.
				/// </summary>
				public class Open {
					public const string Sea01 = "coregame.tile.open.sea01";
					public const string Sea02 = "coregame.tile.open.sea02";
					public const string Sea03 = "coregame.tile.open.sea03";
					public const string Sea04 = "coregame.tile.open.sea04";
					private Open() {}

				}

			}

		}

		/// <summary>
		/// Mission holds only nested groups, and all its keys begin with "mission.".
		/// </summary>
		public class Mission {
			private Mission() {}

			/// <summary>
			/// Marker has one direct key, Check, and three groups that each hold a single Normal.
			/// Story, Quest and Patrol therefore differ only in their third segment, as in
			/// "mission.marker.story.normal".
			/// </summary>
			public class Marker {
				public const string Check = "mission.marker.check";
				private Marker() {}

				public class Story {
					public const string Normal = "mission.marker.story.normal";
					private Story() {}

				}

				public class Quest {
					public const string Normal = "mission.marker.quest.normal";
					private Quest() {}

				}

				public class Patrol {
					public const string Normal = "mission.marker.patrol.normal";
					private Patrol() {}

				}

			}

			/// <summary>
			/// Map's Frame is a string constant ("mission.map.frame"), like Lawka.Frame, and not
			/// the Ui.Frame class.
			/// </summary>
			public class Map {
				public const string Frame = "mission.map.frame";
				private Map() {}

				/// <summary>
				/// Lock's two names lower-case directly, so Canunlock becomes
				/// "mission.map.lock.canunlock" with no separator between words.
				/// </summary>
				public class Lock {
					public const string Canunlock = "mission.map.lock.canunlock";
					public const string Locked = "mission.map.lock.locked";
					private Lock() {}

				}

				/// <summary>
				/// Back holds Region and Stage, distinct from the Back keys under Ui.Marginal and
				/// Ui.Btn because each sits under a different path.
				/// </summary>
				public class Back {
					public const string Region = "mission.map.back.region";
					public const string Stage = "mission.map.back.stage";
					private Back() {}

				}

				/// <summary>
				/// Icon has no constants. Jungle, Sea and Port each hold one Normal key five
				/// segments long, such as "mission.map.icon.port.normal".
				/// </summary>
				public class Icon {
					private Icon() {}

					public class Jungle {
						public const string Normal = "mission.map.icon.jungle.normal";
						private Jungle() {}

					}

					public class Sea {
						public const string Normal = "mission.map.icon.sea.normal";
						private Sea() {}

					}

					public class Port {
						public const string Normal = "mission.map.icon.port.normal";
						private Port() {}

					}

				}

			}

			/// <summary>
			/// Banner holds three keys that differ only in their last segment.
			/// </summary>
			public class Banner {
				public const string Blue = "mission.banner.blue";
				public const string Red = "mission.banner.red";
				public const string Violet = "mission.banner.violet";
				private Banner() {}

			}

			/// <summary>
			/// Goal holds five keys. Useability lower-cases to "mission.goal.useability" with no
			/// separator, unlike the underscore names elsewhere.
			/// </summary>
			public class Goal {
				public const string Destroy = "mission.goal.destroy";
				public const string Collect = "mission.goal.collect";
				public const string Save = "mission.goal.save";
				public const string Build = "mission.goal.build";
				public const string Useability = "mission.goal.useability";
				private Goal() {}

			}

		}

		/// <summary>
		/// Ani is a flat group of fifteen two-segment keys with no nested classes. Ahoy and
		/// Ahoy_frame are distinct values, "ani.ahoy" and "ani.ahoy_frame", and "ani.bullet" is a
		/// plain-text prefix of "ani.bulletfly". Victory and Defeat here differ from the
		/// Ui.Wnd.Reward keys of the same names.
		/// </summary>
		public class Ani {
			public const string Torch = "ani.torch";
			public const string Bullet = "ani.bullet";
			public const string Armor = "ani.armor";
			public const string Bulletfly = "ani.bulletfly";
			public const string Ahoy_frame = "ani.ahoy_frame";
			public const string Heal = "ani.heal";
			public const string Burn = "ani.burn";
			public const string Victory = "ani.victory";
			public const string Slash = "ani.slash";
			public const string Defeat = "ani.defeat";
			public const string Hitbullet = "ani.hitbullet";
			public const string Blast = "ani.blast";
			public const string Stun = "ani.stun";
			public const string Anchor = "ani.anchor";
			public const string Ahoy = "ani.ahoy";
			private Ani() {}

		}

	}

}
