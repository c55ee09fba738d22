/*
 * Localized text handles. An L holds a key, whether it is looked up, and format arguments; the
 * lookup happens each time Translation is read, against a shared key-to-text table that
 * SetLanguage rebuilds from the current language's JSON file. So the static readonly handles in
 * the nested classes, created once, show the new language after SetLanguage without being
 * recreated. Untranslated handles give their text as is, keyed ones fall back to the key when the
 * table lacks it, and formatted ones fill in arguments, translating any argument that is itself an
 * L.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using state;
using state.items;
using system.storage;
using UnityEngine;
using utils.SimpleJSON;

namespace system.localization
{
	public class L
	{
		/// <summary>
		/// Starts empty, so before SetLanguage every keyed handle shows its key; SetLanguage
		/// replaces the whole reference rather than editing this dictionary.
		/// </summary>
		private static Dictionary<string, string> _texts = new Dictionary<string, string>();

		public readonly string Key;
		/// <summary>
		/// False for Fixed, OfTextUntranslated and int conversions: Key is then the final text, not
		/// a lookup key.
		/// </summary>
		private readonly bool _translate;
		/// <summary>
		/// Each factory passes an array here, empty when there is nothing to format.
		/// </summary>
		private readonly object[] _args;

		private L(string key, bool translate, object[] args)
		{
			Key = key;
			_translate = translate;
			_args = args;
		}

		public string Translation
		{
			get
			{
				// Untranslated handles skip both the lookup and formatting.
				if (!_translate)
				{
					return Key;
				}

				string text;
				// A key missing from the table is shown as the key itself, e.g. "btn.ok" before
				// any language is loaded.
				if (!_texts.TryGetValue(Key, out text))
				{
					text = Key;
				}

				// With no arguments the text is returned without string.Format, so literal braces
				// in it are left as they are.
				if (_args.Length == 0)
				{
					return text;
				}

				// Arguments are resolved at read time: an L argument contributes its own
				// Translation, anything else goes to string.Format unchanged.
				// Wnd.Title.Ahoy.Levelup(7) therefore embeds the current text for "item.7.name".
				var args = new object[_args.Length];
				for (var i = 0; i < args.Length; i++)
				{
					var l = _args[i] as L;
					args[i] = l != null ? l.Translation : _args[i];
				}

				// The invariant culture writes numbers the same way in every language, e.g. 2.5 as
				// "2.5"; a placeholder index beyond the argument count makes string.Format throw
				// FormatException.
				return string.Format(CultureInfo.InvariantCulture, text, args);
			}
		}

		/// <summary>
		/// Fixed and OfTextUntranslated build the same kind of handle: text shown exactly as given,
		/// never looked up.
		/// </summary>
		public static L Fixed(string text)
		{
			return new L(text, false, new object[0]);
		}

		public static L OfTextUntranslated(string text)
		{
			return new L(text, false, new object[0]);
		}

		/// <summary>
		/// Keyed handle without arguments; its text is looked up on every read.
		/// </summary>
		public static L OfKey(string key)
		{
			return new L(key, true, new object[0]);
		}

		/// <summary>
		/// Private, so formatted handles come only from the named helpers below, each passing a set
		/// number of arguments for its key.
		/// </summary>
		private static L Format(string key, params object[] args)
		{
			return new L(key, true, args);
		}

		/// <summary>
		/// Lets an int stand where an L is expected; 1234 becomes the fixed text "1234", never
		/// looked up.
		/// </summary>
		public static implicit operator L(int value)
		{
			return Fixed(value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Loads the texts for LocalStorage.Language from
		/// persistentDataPath/assets/texts/&lt;language&gt;.json, a top-level JSON object whose
		/// members map keys to strings.
		/// </summary>
		public static void SetLanguage()
		{
			var path = Application.persistentDataPath + "/assets/texts/" + LocalStorage.Language.Get() + ".json";
			var root = JSON.Parse(File.ReadAllText(path)).AsObject;
			var texts = new Dictionary<string, string>();
			foreach (var key in root.Keys)
			{
				texts[key] = root[key].Value;
			}

			// If reading or parsing throws, this line is never reached and the previous texts stay
			// in use.
			_texts = texts;
		}

		/// <summary>
		/// Keys here follow the class path in lower case, e.g. Btn.Hero.From.Team is
		/// "btn.hero.from.team".
		/// </summary>
		public static class Btn
		{
			public static readonly L Change = OfKey("btn.change");
			public static readonly L Continue = OfKey("btn.continue");
			public static readonly L Facebook = OfKey("btn.facebook");
			public static readonly L Getrubies = OfKey("btn.getrubies");
			public static readonly L Improve = OfKey("btn.improve");
			public static readonly L Increase = OfKey("btn.increase");
			public static readonly L Language = OfKey("btn.language");
			public static readonly L Lawka = OfKey("btn.lawka");
			public static readonly L Map = OfKey("btn.map");
			public static readonly L Ok = OfKey("btn.ok");
			public static readonly L Save = OfKey("btn.save");
			public static readonly L Share = OfKey("btn.share");
			public static readonly L Support = OfKey("btn.support");
			public static readonly L Team = OfKey("btn.team");
			public static readonly L Tobattle = OfKey("btn.tobattle");

			public static class Food
			{
				public static readonly L Buy = OfKey("btn.food.buy");
			}

			public static class Getres
			{
				public static readonly L Collection = OfKey("btn.getres.collection");
				public static readonly L Mission = OfKey("btn.getres.mission");
			}

			public static class Hero
			{
				public static readonly L Hire = OfKey("btn.hero.hire");

				public static class From
				{
					public static readonly L Team = OfKey("btn.hero.from.team");
				}

				public static class To
				{
					public static readonly L Team = OfKey("btn.hero.to.team");
				}
			}

			public static class Inbattle
			{
				public static readonly L Buy = OfKey("btn.inbattle.buy");
			}

			public static class Quest
			{
				public static readonly L Complete = OfKey("btn.quest.complete");
				public static readonly L Start = OfKey("btn.quest.start");
			}

			public static class Rating
			{
				public static readonly L Findme = OfKey("btn.rating.findme");
			}
		}

		public static class Tab
		{
			public static readonly L Character = OfKey("tab.character");
			public static readonly L Info = OfKey("tab.info");
			public static readonly L Inventory = OfKey("tab.inventory");
			public static readonly L Journal = OfKey("tab.journal");
			public static readonly L Lawka = OfKey("tab.lawka");
			public static readonly L Ratings = OfKey("tab.ratings");
			public static readonly L Team = OfKey("tab.team");
			public static readonly L Upgrade = OfKey("tab.upgrade");
		}

		public static class Notify
		{
			public static class Name
			{
				public static readonly L Changed = OfKey("notify.name.changed");
				public static readonly L Error = OfKey("notify.name.error");
				public static readonly L Title = OfKey("notify.name.title");
			}
		}

		public static class Spinner
		{
			public static readonly L Wait = OfKey("spinner.wait");
		}

		public static class Coregame
		{
			public static readonly L Dodge = OfKey("coregame.dodge");
		}

		public static class Wnd
		{
			public static readonly L Howtoget0 = OfKey("wnd.howtoget");
			public static readonly L Max = OfKey("wnd.max");
			public static readonly L Required = OfKey("wnd.required");
			public static readonly L Soon0 = OfKey("wnd.soon");

			public static class Ahoy
			{
				public static readonly L Capabilities = OfKey("wnd.ahoy.capabilities");
				public static readonly L Playerlevel = OfKey("wnd.ahoy.playerlevel");

				public static class Available
				{
					public static readonly L Now = OfKey("wnd.ahoy.available.now");
				}

				public static class Do
				{
					public static readonly L Buy = OfKey("wnd.ahoy.do.buy");
					public static readonly L Upgrade = OfKey("wnd.ahoy.do.upgrade");
				}

				public static class Quest
				{
					public static readonly L Reward = OfKey("wnd.ahoy.quest.reward");
				}
			}

			public static class Collection
			{
				public static readonly L Maxlevel = OfKey("wnd.collection.maxlevel");

				public static class Bonuses
				{
					public static readonly L Current = OfKey("wnd.collection.bonuses.current");
					public static readonly L Next = OfKey("wnd.collection.bonuses.next");
					public static readonly L No = OfKey("wnd.collection.bonuses.no");
				}

				public static class Do
				{
					/// <summary>
					/// The name string is inserted as given, untranslated, since only L arguments
					/// are translated.
					/// </summary>
					public static L Upgrade(string name)
					{
						return Format("wnd.collection.do.upgrade", name);
					}
				}

				public static class Upgrade
				{
					public static readonly L Requires = OfKey("wnd.collection.upgrade.requires");
				}
			}

			public static class Config
			{
				public static readonly L Entername = OfKey("wnd.config.entername");
				public static readonly L Id = OfKey("wnd.config.id");
				public static readonly L Infolink = OfKey("wnd.config.infolink");
				public static readonly L Name = OfKey("wnd.config.name");
				public static readonly L Privacypolicy = OfKey("wnd.config.privacypolicy");
				public static readonly L Useragreement = OfKey("wnd.config.useragreement");
			}

			public static class Food
			{
				public static readonly L Farming = OfKey("wnd.food.farming");
				public static readonly L Full = OfKey("wnd.food.full");
				public static readonly L Resources = OfKey("wnd.food.resources");

				public static L Amount(int amount)
				{
					return Format("wnd.food.amount", amount);
				}

				/// <summary>
				/// Arguments go in the order count, capacity; a text such as "{0}/{1}" with 3 and
				/// 10 reads "3/10".
				/// </summary>
				public static L Count(int count, int capacity)
				{
					return Format("wnd.food.count", count, capacity);
				}
			}

			public static class Hero
			{
				public static readonly L Level = OfKey("wnd.hero.level");
				public static readonly L Mastery = OfKey("wnd.hero.mastery");
				public static readonly L Teamxp = OfKey("wnd.hero.teamxp");

				public static class Do
				{
					public static readonly L Hire = OfKey("wnd.hero.do.hire");
				}
			}

			public static class Howtoget
			{
				public static class Mission
				{
					public static readonly L Locked = OfKey("wnd.howtoget.mission.locked");
				}
			}

			public static class Inbattle
			{
				public static readonly L Nores = OfKey("wnd.inbattle.nores");
				public static readonly L Resources = OfKey("wnd.inbattle.resources");

				public static L Count(int count)
				{
					return Format("wnd.inbattle.count", count);
				}
			}

			public static class Inventory
			{
				public static readonly L Other = OfKey("wnd.inventory.other");
				public static readonly L Skillres = OfKey("wnd.inventory.skillres");
			}

			public static class Lawka
			{
				public static readonly L Norubuies = OfKey("wnd.lawka.norubuies");
				public static readonly L Purchased = OfKey("wnd.lawka.purchased");

				public static L Amount(int amount)
				{
					return Format("wnd.lawka.amount", amount);
				}
			}

			public static class Level
			{
				public static readonly L Full = OfKey("wnd.level.full");

				public static L Short(int level)
				{
					return Format("wnd.level.short", level);
				}
			}

			public static class Mission
			{
				public static readonly L Chancetoget = OfKey("wnd.mission.chancetoget");
				public static readonly L Rewards = OfKey("wnd.mission.rewards");
				public static readonly L Tasks = OfKey("wnd.mission.tasks");
			}

			public static class Player
			{
				public static readonly L Common = OfKey("wnd.player.common");
				public static readonly L Level = OfKey("wnd.player.level");
			}

			public static class Rating
			{
				public static readonly L Alltime = OfKey("wnd.rating.alltime");
				public static readonly L Filter = OfKey("wnd.rating.filter");
				public static readonly L Lastweek = OfKey("wnd.rating.lastweek");
				public static readonly L Name = OfKey("wnd.rating.name");
				public static readonly L Position = OfKey("wnd.rating.position");
				public static readonly L Score = OfKey("wnd.rating.score");
				public static readonly L Week = OfKey("wnd.rating.week");

				public static class By
				{
					public static readonly L Mission = OfKey("wnd.rating.by.mission");
				}
			}

			public static class Soon
			{
				public static readonly L Clans = OfKey("wnd.soon.clans");
				public static readonly L Stage = OfKey("wnd.soon.stage");
			}

			public static class Title
			{
				public static readonly L Congratulation = OfKey("wnd.title.congratulation");
				public static readonly L Food = OfKey("wnd.title.food");
				public static readonly L Inbattle = OfKey("wnd.title.inbattle");
				public static readonly L Journal = OfKey("wnd.title.journal");
				public static readonly L Norubies = OfKey("wnd.title.norubies");
				public static readonly L Quests = OfKey("wnd.title.quests");
				public static readonly L Rubyshop = OfKey("wnd.title.rubyshop");
				public static readonly L Team = OfKey("wnd.title.team");

				public static class Ahoy
				{
					public static readonly L Defeat = OfKey("wnd.title.ahoy.defeat");
					public static readonly L Masteryup = OfKey("wnd.title.ahoy.masteryup");
					public static readonly L Newpirate = OfKey("wnd.title.ahoy.newpirate");
					public static readonly L Quest = OfKey("wnd.title.ahoy.quest");
					public static readonly L Skillup = OfKey("wnd.title.ahoy.skillup");
					public static readonly L Victory = OfKey("wnd.title.ahoy.victory");

					/// <summary>
					/// The item name argument is an L, so it is translated when this title is read,
					/// not when it is built.
					/// </summary>
					public static L Levelup(int typeId)
					{
						return Format("wnd.title.ahoy.levelup", Item.Name(typeId));
					}

					public static class Hero
					{
						public static readonly L Levelup = OfKey("wnd.title.ahoy.hero.levelup");
					}

					public static class Player
					{
						public static readonly L Levelup = OfKey("wnd.title.ahoy.player.levelup");
					}
				}

				public static class Config
				{
					public static readonly L Lang = OfKey("wnd.title.config.lang");
					public static readonly L Main = OfKey("wnd.title.config.main");
					public static readonly L Name = OfKey("wnd.title.config.name");
				}

				public static class Soon
				{
					public static readonly L Clans = OfKey("wnd.title.soon.clans");
					public static readonly L Stage = OfKey("wnd.title.soon.stage");
				}
			}
		}

		/// <summary>
		/// Keys are built from the type id, e.g. Name(12) looks up "item.12.name".
		/// </summary>
		public static class Item
		{
			public static L Name(int typeId)
			{
				return OfKey("item." + typeId + ".name");
			}

			public static L Description(int typeId)
			{
				return OfKey("item." + typeId + ".description");
			}

			public static class Bonus
			{
				/// <summary>
				/// The number passes through Display first, so the text receives an already
				/// formatted string rather than a double.
				/// </summary>
				public static L Value(int typeId, double value)
				{
					return Format("item." + typeId + ".bonus.value", Display(typeId, value));
				}

				public static L Extravalue(int typeId, double value)
				{
					return Format("item." + typeId + ".bonus.extravalue", Display(typeId, value));
				}

				/// <summary>
				/// Scales and rounds by the bonus's library settings: with DisplayMultiplier 100
				/// and Precision 1, a value of 0.25 gives format "F1" and prints "25.0"; with
				/// Precision 0 it prints "25". The decimal point is always ".".
				/// </summary>
				private static string Display(int typeId, double value)
				{
					var bonus = GameState.OfTypeId<SBonus>(typeId).LibItem;
					return (value * bonus.DisplayMultiplier).ToString("F" + bonus.Precision, CultureInfo.InvariantCulture);
				}
			}

			public static class Level
			{
				public static readonly L Name = OfKey("item.level.name");
				public static readonly L Description = OfKey("item.level.description");
			}

			public static class Mastery
			{
				public static readonly L Name = OfKey("item.mastery.name");
				public static readonly L Description = OfKey("item.mastery.description");
			}
		}

		public static class Skill
		{
			public static class Param
			{
				/// <summary>
				/// Key built from skill id and parameter index, e.g. Name(3, 1) is
				/// "skill.3.param.1.name".
				/// </summary>
				public static L Name(int skillId, int param)
				{
					return OfKey("skill." + skillId + ".param." + param + ".name");
				}

				/// <summary>
				/// The float goes to string.Format as is, so its display follows the text's
				/// placeholder and the invariant culture.
				/// </summary>
				public static L Value(int skillId, int param, float value)
				{
					return Format("skill." + skillId + ".param." + param + ".value", value);
				}
			}
		}

		public static class Hero
		{
			public static class Tier
			{
				/// <summary>
				/// Tier 2 gives "hero.tier.2.letter"; Name uses the same pattern ending in "name".
				/// </summary>
				public static L Letter(int tier)
				{
					return OfKey("hero.tier." + tier + ".letter");
				}

				public static L Name(int tier)
				{
					return OfKey("hero.tier." + tier + ".name");
				}
			}
		}

		public static class Journal
		{
			public static L Title(int journalId)
			{
				return OfKey("journal." + journalId + ".title");
			}

			public static L Desc(int journalId)
			{
				return OfKey("journal." + journalId + ".desc");
			}

			/// <summary>
			/// Comment(7, 2) looks up "journal.7.comment.2"; the index is part of the key, not a
			/// format argument.
			/// </summary>
			public static L Comment(int journalId, int index)
			{
				return OfKey("journal." + journalId + ".comment." + index);
			}
		}
	}
}
