// Stand-in for the game server: the players' states (kept in memory and saved to a JSON file after every change)
// and the game library's rules for each call, read with the game's own library classes (data/lib/lib.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using library.amount;
using library.amount.rewardAmount;
using library.eventCondition;
using library.eventCondition.eventCondition;
using library.item;
using library.item.libraryItem;
using library.rangedReward;
using library.requirements;
using library.requirements.item;
using library.requirements.item.requirementsItem;
using library.root;
using state.items;
using state.reject;
using utils.SimpleJSON;

namespace server
{
	// One player: the keys, the state as the client reads it (GameState.UpdateState) and the times of the mission wins.
	class Player
	{
		public string UserId;
		public string Secret;
		public string Name;
		public List<JSONNode> Items = new List<JSONNode>();
		public List<int> Wins = new List<int>();

		public JSONNode Find(int typeId)
		{
			return Items.Find(i => i["typeId"].AsInt == typeId);
		}

		public JSONObject State()
		{
			var items = new JSONArray();
			foreach (var item in Items)
			{
				items.Add(item);
			}
			var state = new JSONObject();
			state.Add("items", items);
			state.Add("name", Name);
			return state;
		}
	}

	class Players
	{
		public const int Gems = 2;
		public const int Gold = 3;
		public const int Experience = 1;
		public const int PlayerLevel = 6;
		public const int TeamXp = 16;
		public const int TutorialFlag = 29;
		public const int Food = 33;

		public readonly LibRoot Lib;
		public readonly Random Random = new Random();
		readonly Dictionary<int, LibraryItem> _items = new Dictionary<int, LibraryItem>();
		readonly string _startState;
		readonly string _file;
		readonly List<Player> _players = new List<Player>();
		int _nextUserId = 1;

		// The call in progress: its player, that player's state before it, the items it changed.
		Player _player;
		string _snapshot;
		readonly List<int> _changed = new List<int>();
		bool _nameChanged;
		bool _dirty;

		public Players(string dataFolder, string file)
		{
			Lib = new LibRoot(JSON.Parse(File.ReadAllText(Path.Combine(dataFolder, "lib", "lib.json"))));
			foreach (var item in Lib.Item)
			{
				_items[item.TypeId] = item;
			}
			_startState = File.ReadAllText(Path.Combine(dataFolder, "server", "start-state.json"));
			_file = file;
			if (File.Exists(file))
			{
				var saved = JSON.Parse(File.ReadAllText(file));
				_nextUserId = saved["nextUserId"].AsInt;
				foreach (JSONNode node in saved["players"].AsArray)
				{
					_players.Add(Load(node));
				}
			}
		}

		public static int Now()
		{
			return (int) DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		public static JSONObject Result(bool value)
		{
			var result = new JSONObject();
			result.Add("result", value);
			return result;
		}

		public T Item<T>(int typeId) where T : LibraryItem
		{
			LibraryItem item;
			_items.TryGetValue(typeId, out item);
			return item as T;
		}

		public IEnumerable<T> All<T>() where T : LibraryItem
		{
			return Lib.Item.OfType<T>();
		}

		// ---- players, calls and the file

		public JSONNode StateOf(string userId)
		{
			var player = _players.Find(p => p.UserId == userId);
			return player == null ? null : JSON.Parse(player.State().ToString());
		}

		public Player Authorize(string userId, string secret)
		{
			var player = _players.Find(p => p.UserId == userId);
			if (player == null || string.IsNullOrEmpty(secret) || player.Secret != secret)
			{
				throw new RpcException(401, "unknown player or wrong secret");
			}
			return player;
		}

		public void BeginCall(Player player)
		{
			_player = player;
			_snapshot = player == null ? null : Save(player).ToString();
			_changed.Clear();
			_nameChanged = false;
			_dirty = false;
		}

		// A call failed: its player gets back the state from before it.
		public void FailCall()
		{
			if (_player != null)
			{
				var before = Load(JSON.Parse(_snapshot));
				_player.Name = before.Name;
				_player.Items = before.Items;
			}
			_player = null;
		}

		// The call's changes {items: [changed items], name?} (null if none); saves the file if anything changed.
		public JSONNode EndCall()
		{
			JSONObject state = null;
			if (_player != null && (_changed.Count > 0 || _nameChanged))
			{
				var items = new JSONArray();
				foreach (var typeId in _changed)
				{
					items.Add(_player.Find(typeId));
				}
				state = new JSONObject();
				state.Add("items", items);
				if (_nameChanged)
				{
					state.Add("name", _player.Name);
				}
			}
			if (_dirty || state != null)
			{
				SaveFile();
			}
			_player = null;
			return state;
		}

		void SaveFile()
		{
			var players = new JSONArray();
			foreach (var player in _players)
			{
				players.Add(Save(player));
			}
			var saved = new JSONObject();
			saved.Add("nextUserId", _nextUserId);
			saved.Add("players", players);
			var folder = Path.GetDirectoryName(Path.GetFullPath(_file));
			Directory.CreateDirectory(folder);
			File.WriteAllText(_file + ".tmp", saved.ToString());
			File.Move(_file + ".tmp", _file, true);
		}

		static JSONObject Save(Player player)
		{
			var node = player.State();
			node.Add("userId", player.UserId);
			node.Add("secret", player.Secret);
			var wins = new JSONArray();
			foreach (var win in player.Wins)
			{
				wins.Add(win);
			}
			node.Add("wins", wins);
			return node;
		}

		static Player Load(JSONNode node)
		{
			var player = new Player { UserId = node["userId"].Value, Secret = node["secret"].Value, Name = node["name"].Value };
			foreach (JSONNode item in node["items"].AsArray)
			{
				player.Items.Add(item);
			}
			foreach (JSONNode win in node["wins"].AsArray)
			{
				player.Wins.Add(win.AsInt);
			}
			return player;
		}

		void Reset(Player player)
		{
			player.Secret = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
			player.Name = "Pirate " + player.UserId;
			player.Items = new List<JSONNode>();
			player.Wins = new List<int>();
			foreach (JSONNode item in JSON.Parse(_startState)["items"].AsArray)
			{
				if (Item<LibraryItemRefillable>(item["typeId"].AsInt) != null)
				{
					item["lastGenTimestamp"] = Now();
				}
				player.Items.Add(item);
			}
			_dirty = true;
		}

		static JSONObject Keys(Player player)
		{
			var answer = new JSONObject();
			answer.Add("userId", player.UserId);
			answer.Add("token", player.Secret);
			return answer;
		}

		// ---- the player's items

		// The player's item node, made with the empty values of its kind if the state lacks it.
		public JSONNode Node(Player player, int typeId)
		{
			var node = player.Find(typeId);
			if (node != null)
			{
				return node;
			}
			node = new JSONObject();
			node.Add("typeId", typeId);
			var item = Item<LibraryItem>(typeId);
			if (item is LibraryItemHero)
			{
				node.Add("level", 0);
				node.Add("xp", 0);
				node.Add("tier", 0);
			}
			else if (item is LibraryItemHeroSkill || item is LibraryItemCollection)
			{
				node.Add("level", 0);
			}
			else if (item is LibraryItemQuest)
			{
				node.Add("progress", 0);
				node.Add("state", 0);
			}
			else if (item is LibraryItemMission)
			{
				node.Add("completed", 0);
			}
			else if (item is LibraryItemStage)
			{
				node.Add("unlocked", 0);
			}
			else
			{
				node.Add("amount", typeId == PlayerLevel ? 1 : 0);
				if (item is LibraryItemRefillable)
				{
					node.Add("lastGenTimestamp", Now());
				}
			}
			player.Items.Add(node);
			return node;
		}

		public int Get(Player player, int typeId, string field)
		{
			return Node(player, typeId)[field].AsInt;
		}

		public void Set(Player player, int typeId, string field, int value)
		{
			Node(player, typeId)[field] = value;
			Changed(typeId);
		}

		void Changed(int typeId)
		{
			if (!_changed.Contains(typeId))
			{
				_changed.Add(typeId);
			}
		}

		// A resource's amount; a refillable's as SRefillable counts it: one more each generateDuration, up to capacity.
		public int Amount(Player player, int typeId)
		{
			var node = Node(player, typeId);
			var refillable = Item<LibraryItemRefillable>(typeId);
			if (refillable != null)
			{
				var amount = node["amount"].AsInt;
				var last = node["lastGenTimestamp"].AsInt;
				var now = Now();
				while (amount < refillable.Capacity && now - last > refillable.GenerateDuration)
				{
					amount++;
					last += refillable.GenerateDuration;
				}
				node["amount"] = amount;
				node["lastGenTimestamp"] = last;
			}
			return node["amount"].AsInt;
		}

		public void Give(Player player, int typeId, int amount)
		{
			if (amount <= 0)
			{
				return;
			}
			var have = Amount(player, typeId);
			var refillable = Item<LibraryItemRefillable>(typeId);
			var now = refillable == null ? have + amount : Math.Max(have, Math.Min(refillable.Capacity, have + amount));
			Set(player, typeId, "amount", now);
			Event(player, "earn", refillable == null ? "resource" : "refillable", typeId, now - have);
			if (typeId == Experience)
			{
				LevelUp(player);
			}
		}

		public void Take(Player player, int typeId, int amount)
		{
			if (amount <= 0)
			{
				return;
			}
			var have = Amount(player, typeId);
			if (have < amount)
			{
				throw new RpcException(403, "not enough of item " + typeId + ": " + have + " of " + amount);
			}
			var refillable = Item<LibraryItemRefillable>(typeId);
			if (refillable != null && have >= refillable.Capacity)
			{
				Node(player, typeId)["lastGenTimestamp"] = Now();
			}
			Set(player, typeId, "amount", have - amount);
			Event(player, "spend", refillable == null ? "resource" : "refillable", typeId, amount);
		}

		// Pays a cost: all of it, or nothing and an error if a resource is short.
		public void Pay(Player player, IEnumerable<CostItem> cost)
		{
			Pay(player, cost.Select(c => new[] { c.TypeId, c.Amount }));
		}

		public void Pay(Player player, IEnumerable<int[]> cost)
		{
			var sums = new Dictionary<int, int>();
			foreach (var c in cost)
			{
				sums[c[0]] = (sums.ContainsKey(c[0]) ? sums[c[0]] : 0) + c[1];
			}
			foreach (var c in sums)
			{
				if (Amount(player, c.Key) < c.Value)
				{
					throw new RpcException(403, "not enough of item " + c.Key + ": " + Amount(player, c.Key) + " of " + c.Value);
				}
			}
			foreach (var c in sums)
			{
				Take(player, c.Key, c.Value);
			}
		}

		public int Roll(RangedReward reward)
		{
			return Random.Next(reward.Min, Math.Max(reward.Min, reward.Max) + 1);
		}

		// Player level (6) follows the experience (1) through the library's level[] table, as the Team window shows it.
		void LevelUp(Player player)
		{
			var experience = Amount(player, Experience);
			var level = Amount(player, PlayerLevel);
			var next = Lib.Level.Find(l => l.Level == level + 1);
			while (next != null && experience >= next.Experience)
			{
				level++;
				Set(player, PlayerLevel, "amount", level);
				Event(player, "complete", "level", level, 1);
				next = Lib.Level.Find(l => l.Level == level + 1);
			}
		}

		// ---- requirements (as state.checker.ReqChecker reads them)

		public bool Meets(Player player, Requirements requirements)
		{
			return requirements.Items.All(r => Meets(player, r));
		}

		bool Meets(Player player, RequirementsItem requirement)
		{
			switch (requirement)
			{
				case RequirementsItemResource r:
					return r.Amount.Check(Amount(player, r.TypeId));
				case RequirementsItemRefillable r:
					return r.Amount.Check(Amount(player, r.TypeId));
				case RequirementsItemHeroLevel r:
					return r.Level.Check(Get(player, r.TypeId, "level"));
				case RequirementsItemHeroTier r:
					return r.Tier.Check(Get(player, r.TypeId, "tier"));
				case RequirementsItemHeroLevelCount r:
					return r.Count.Check(All<LibraryItemHero>().Count(h => r.Level.Check(Get(player, h.TypeId, "level"))));
				case RequirementsItemHeroTierCount r:
					return r.Count.Check(All<LibraryItemHero>().Count(h => r.Tier.Check(Get(player, h.TypeId, "tier"))));
				case RequirementsItemCollection r:
					return r.Level.Check(Get(player, r.TypeId, "level"));
				case RequirementsItemMission r:
					return r.Completed.Check(Get(player, r.TypeId, "completed"));
				case RequirementsItemStage r:
					return Get(player, r.TypeId, "unlocked") >= r.Unlocked;
				case RequirementsItemQuest r:
					return Get(player, r.TypeId, "state") >= r.State;
				default:
					return true;
			}
		}

		// ---- quests: progress on the events their conditions name

		// ev: spend|earn|facebook|coregame|complete; type: the condition's type (resource, kill, mission, ...);
		// typeId: what it was about (a condition's typeId -1 matches any).
		public void Event(Player player, string ev, string type, int typeId, int amount)
		{
			if (amount <= 0)
			{
				return;
			}
			foreach (var quest in All<LibraryItemQuest>())
			{
				if (quest.Deleted != 0 || !quest.Conditions.Any(c => Matches(c, ev, type, typeId)))
				{
					continue;
				}
				var node = Node(player, quest.TypeId);
				var state = node["state"].AsInt;
				if (state != SQuest.NEW && state != SQuest.IN_PROGRESS)
				{
					continue;
				}
				var progress = Math.Min(quest.RequiredAmount, node["progress"].AsInt + amount);
				node["progress"] = progress;
				node["state"] = progress >= quest.RequiredAmount ? SQuest.REWARD_READY : SQuest.IN_PROGRESS;
				Changed(quest.TypeId);
			}
		}

		static bool Matches(EventCondition condition, string ev, string type, int typeId)
		{
			string cEvent, cType;
			var cTypeId = -1;
			switch (condition)
			{
				case EventConditionSpend c:
					cEvent = "spend";
					cType = c.Type.ToString();
					cTypeId = c.TypeId;
					break;
				case EventConditionEarn c:
					cEvent = "earn";
					cType = c.Type.ToString();
					cTypeId = c.TypeId;
					break;
				case EventConditionCoregame c:
					cEvent = "coregame";
					cType = c.Type.ToString();
					cTypeId = c.TypeId;
					break;
				case EventConditionComplete c:
					cEvent = "complete";
					cType = c.Type.ToString();
					cTypeId = c.TypeId;
					break;
				case EventConditionFacebook c:
					cEvent = "facebook";
					cType = c.Type.ToString();
					break;
				default:
					return false;
			}
			return cEvent == ev && string.Equals(cType, type, StringComparison.OrdinalIgnoreCase)
				&& (cTypeId == -1 || cTypeId == typeId);
		}

		// ---- the calls

		public JSONNode Register()
		{
			var player = new Player { UserId = (_nextUserId++).ToString() };
			Reset(player);
			_players.Add(player);
			return Keys(player);
		}

		public JSONNode Wipe(string userId)
		{
			var player = _players.Find(p => p.UserId == userId);
			if (player == null)
			{
				throw new RpcException(404, "unknown player " + userId);
			}
			Reset(player);
			return Keys(player);
		}

		public JSONNode Auth(Player player)
		{
			return player.State();
		}

		public JSONNode ChangeName(Player player, string name)
		{
			var validate = Lib.Settings.NameValidate;
			if (string.IsNullOrEmpty(name) || name.Length < validate.MinLength || name.Length > validate.MaxLength
				|| Regex.IsMatch(name, "[^" + validate.AllowedCharacters + "]", RegexOptions.IgnoreCase))
			{
				throw new RpcException(400, "the name is not allowed");
			}
			Pay(player, Lib.Settings.ChangeNameCost);
			player.Name = name;
			_nameChanged = true;
			return Result(true);
		}

		public JSONNode Billings()
		{
			var billings = new JSONArray();
			foreach (var billing in Lib.Billing)
			{
				var amount = billing.Reward.Items.Where(i => i.TypeId == Gems).Sum(i => Shown(i.Amount));
				var node = new JSONObject();
				node.Add("id", billing.Id);
				node.Add("storeId", billing.StoreId);
				node.Add("rewardAmount", amount);
				node.Add("multipliedAmount", amount);
				node.Add("assetKey", billing.AssetKey);
				node.Add("marker", billing.BillingItemMarker.ToString().ToLowerInvariant());
				node.Add("multiply", 1);
				node.Add("price", Math.Round((double) billing.Price, 2));
				node.Add("bonus", (int) Math.Round(billing.Bonus * 100));
				node.Add("show", true);
				billings.Add(node);
			}
			var answer = new JSONObject();
			answer.Add("billings", billings);
			return answer;
		}

		// A purchase the store stand-in paid: its receipt's Payload names the product; the billing's reward is given.
		public JSONNode ProcessPayment(Player player, string receipt)
		{
			var billing = Lib.Billing.Find(b => b.StoreId == JSON.Parse(receipt)["Payload"].Value);
			if (billing == null)
			{
				throw new RpcException(402, "the receipt pays for no billing");
			}
			var items = new JSONArray();
			foreach (var item in billing.Reward.Items)
			{
				Give(player, item.TypeId, Shown(item.Amount));
				var node = new JSONObject();
				node.Add("typeId", item.TypeId);
				node.Add("amount", Shown(item.Amount));
				items.Add(node);
			}
			var reward = new JSONObject();
			reward.Add("items", items);
			var answer = Result(true);
			answer.Add("reward", reward);
			return answer;
		}

		// The amount a billing shows for a reward amount of any kind.
		static int Shown(RewardAmount amount)
		{
			switch (amount)
			{
				case RewardAmountFixed a:
					return a.Value;
				case RewardAmountValues a:
					return a.Values.Count > 0 ? a.Values[0] : 0;
				case RewardAmountChanced a:
					return a.Variants.Count > 0 ? a.Variants[0].Value : 0;
				case RewardAmountInterval a:
					return a.Min;
				default:
					return 0;
			}
		}

		LibraryItemHero OwnedHero(Player player, int heroId)
		{
			var hero = Item<LibraryItemHero>(heroId);
			if (hero == null)
			{
				throw new RpcException(404, "unknown hero " + heroId);
			}
			if (Get(player, heroId, "level") < 1)
			{
				throw new RpcException(403, "hero " + heroId + " is not hired");
			}
			return hero;
		}

		// Team xp (16) goes into the hero's xp up to the next level's experience; at it, with the level's
		// requirements met, the hero gets the level (result true), as the Team window's level button reads it.
		public JSONNode HeroUpgrade(Player player, int heroId)
		{
			var hero = OwnedHero(player, heroId);
			var level = Get(player, heroId, "level");
			var next = hero.Levels.Find(l => l.Level == level + 1);
			if (next == null)
			{
				throw new RpcException(403, "hero " + heroId + " is at the top level");
			}
			var xp = Get(player, heroId, "xp");
			var need = next.Experience - xp;
			if (need > 0)
			{
				var pour = Math.Min(need, Amount(player, TeamXp));
				if (pour == 0)
				{
					throw new RpcException(403, "no team xp");
				}
				Take(player, TeamXp, pour);
				xp += pour;
				Set(player, heroId, "xp", xp);
			}
			else if (!Meets(player, next.Requirements))
			{
				throw new RpcException(403, "the hero's next level is not allowed yet");
			}
			if (xp < next.Experience || !Meets(player, next.Requirements))
			{
				return Result(false);
			}
			Set(player, heroId, "level", level + 1);
			Event(player, "complete", "heroLevel", heroId, 1);
			return Result(true);
		}

		public JSONNode HeroTierUpgrade(Player player, int heroId)
		{
			var hero = OwnedHero(player, heroId);
			var tier = Get(player, heroId, "tier");
			var next = hero.Tiers.Find(t => t.TierLevel == tier + 1);
			if (next == null)
			{
				throw new RpcException(403, "hero " + heroId + " is at the top tier");
			}
			if (!Meets(player, next.Requirements))
			{
				throw new RpcException(403, "the hero's next tier is not allowed yet");
			}
			Pay(player, next.UpgradeCost);
			Set(player, heroId, "tier", tier + 1);
			Event(player, "complete", "heroTierUpgrade", heroId, 1);
			return Result(true);
		}

		// Hires a hero: level 1, tier 1, and its tier-1 skill at level 1 (as the start state has hero 100).
		public JSONNode HeroBuy(Player player, int heroId)
		{
			var hero = Item<LibraryItemHero>(heroId);
			if (hero == null)
			{
				throw new RpcException(404, "unknown hero " + heroId);
			}
			if (Get(player, heroId, "level") > 0)
			{
				throw new RpcException(403, "hero " + heroId + " is hired already");
			}
			Pay(player, hero.Cost);
			Set(player, heroId, "level", 1);
			Set(player, heroId, "xp", 0);
			Set(player, heroId, "tier", 1);
			var first = hero.Tiers.Find(t => t.TierLevel == 1);
			if (first != null && Item<LibraryItemHeroSkill>(first.SkillId) != null && Get(player, first.SkillId, "level") == 0)
			{
				Set(player, first.SkillId, "level", 1);
			}
			return Result(true);
		}

		// As SSkill reads it: the skill's next level counts from (heroTier - 1) * 5 in root.heroSkillLevel, whose
		// goldCost and expCost (team xp) it pays, with the hero at the skill's tier and the level's hero level;
		// the top is the last level of both tables (SSkill.IsMaxLevel).
		public JSONNode HeroSkillUpgrade(Player player, int skillId)
		{
			var skill = Item<LibraryItemHeroSkill>(skillId);
			if (skill == null)
			{
				throw new RpcException(404, "unknown skill " + skillId);
			}
			OwnedHero(player, skill.HeroId);
			var level = Get(player, skillId, "level");
			var next = level + (skill.HeroTier - 1) * 5 + 1;
			var entry = Lib.HeroSkillLevel.Find(l => l.Level == next);
			if (entry == null || !skill.Levels.Exists(l => l.Level == level + 1))
			{
				throw new RpcException(403, "skill " + skillId + " is at the top level");
			}
			if (Get(player, skill.HeroId, "tier") < skill.HeroTier || Get(player, skill.HeroId, "level") < entry.RequirementHeroLevel)
			{
				throw new RpcException(403, "the hero's tier or level is too low for skill " + skillId);
			}
			Pay(player, new[] { new[] { Gold, entry.GoldCost }, new[] { TeamXp, entry.ExpCost } });
			Set(player, skillId, "level", level + 1);
			Event(player, "complete", "skillUpgrade", skillId, 1);
			return Result(true);
		}

		public JSONNode QuestComplete(Player player, int questId)
		{
			var quest = Item<LibraryItemQuest>(questId);
			if (quest == null)
			{
				throw new RpcException(404, "unknown quest " + questId);
			}
			if (Get(player, questId, "state") != SQuest.REWARD_READY)
			{
				throw new RpcException(403, "quest " + questId + " has no reward ready");
			}
			Set(player, questId, "state", SQuest.COMPLETED);
			foreach (var reward in quest.Rewards)
			{
				Give(player, reward.TypeId, Roll(reward));
			}
			return Result(true);
		}

		// The next level's requirements and cost. The first upgrade after mission 7 sets the tutorial flag (29):
		// the after-mission-7 scenario ends on the collection's upgrade button (GameScene.TryTutorial reruns it till then).
		public JSONNode CollectionUpgrade(Player player, int typeId)
		{
			var collection = Item<LibraryItemCollection>(typeId);
			if (collection == null)
			{
				throw new RpcException(404, "unknown collection " + typeId);
			}
			var level = Get(player, typeId, "level");
			var next = collection.Levels.Find(l => l.Level == level + 1);
			if (next == null)
			{
				throw new RpcException(403, "collection " + typeId + " is at the top level");
			}
			if (!Meets(player, next.Requirements))
			{
				throw new RpcException(403, "the collection's next level is not allowed yet");
			}
			Pay(player, next.Cost);
			Set(player, typeId, "level", level + 1);
			Event(player, "complete", "collectionLevel", typeId, 1);
			if (Get(player, 7, "completed") > 0 && Amount(player, TutorialFlag) == 0)
			{
				Set(player, TutorialFlag, "amount", 1);
			}
			return Result(true);
		}

		public JSONNode ShopBuy(Player player, int typeId)
		{
			var lot = Item<LibraryItemShop>(typeId);
			if (lot == null)
			{
				throw new RpcException(404, "unknown lot " + typeId);
			}
			Pay(player, new[] { new[] { lot.LotCost.TypeId, lot.LotCost.Amount } });
			Give(player, lot.ResultReward.TypeId, lot.ResultReward.Amount);
			return Result(true);
		}

		// amount: the food a lot of settings.foodBuyCost.lots gives (the BuyFood window sends lot.FoodAmount),
		// else 1 or 10 at the x1 or x10 price; food goes up to its capacity.
		public JSONNode FoodBuy(Player player, int amount)
		{
			var costs = Lib.Settings.FoodBuyCost;
			var lot = costs.Lots.Find(l => l.FoodAmount == amount);
			var cost = lot != null ? lot.Cost : amount == 1 ? costs.X1 : amount == 10 ? costs.X10 : null;
			if (cost == null)
			{
				throw new RpcException(400, "no food lot of " + amount);
			}
			var food = Item<LibraryItemRefillable>(Food);
			if (Amount(player, Food) >= food.Capacity)
			{
				throw new RpcException(403, "the food is full");
			}
			Pay(player, cost);
			Give(player, Food, amount);
			return Result(true);
		}

		// The players ranked by their mission wins: all time (type "all"), this week or (previous) last week, the
		// weeks from Monday 00:00 UTC.
		public JSONNode Top(Player player, string type, bool previous)
		{
			var today = DateTime.UtcNow.Date;
			var week = (int) new DateTimeOffset(today.AddDays(-(((int) today.DayOfWeek + 6) % 7))).ToUnixTimeSeconds();
			var from = type == "all" ? 0 : previous ? week - 7 * 86400 : week;
			var to = type != "all" && previous ? week : int.MaxValue;
			Func<Player, int> wins = p => p.Wins.Count(w => w >= from && w < to);
			var ranked = _players.OrderByDescending(wins).ThenBy(p => p.UserId.Length).ThenBy(p => p.UserId).Take(100).ToList();
			var top = new JSONArray();
			for (var i = 0; i < ranked.Count; i++)
			{
				var row = new JSONObject();
				row.Add("place", i + 1);
				row.Add("name", ranked[i].Name);
				row.Add("amount", wins(ranked[i]));
				top.Add(row);
			}
			var answer = new JSONObject();
			answer.Add("top", top);
			var mine = ranked.IndexOf(player);
			answer.Add("myPlace", mine < 0 ? -1 : mine + 1);
			return answer;
		}
	}
}
