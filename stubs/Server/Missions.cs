// Stand-in for the game server: missionStart answers the mission's config (data/server/missions/<id>.json) with the
// player's hero and skills filled in; missionEnd replays the moves through the game's battle engine and applies
// the outcome.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using coregame.cli;
using coregame.engine;
using coregame.engine.input;
using library.item.libraryItem;
using library.item.libraryItem.skillData.skillData;
using library.tutorialItem.tutorialItem;
using state;
using utils.SimpleJSON;

namespace server
{
	class Missions
	{
		class Attempt
		{
			public string UserId;
			public int MissionId;
			public string Config;
		}

		readonly string _dataFolder;
		readonly Players _players;
		readonly Dictionary<int, Attempt> _attempts = new Dictionary<int, Attempt>();
		int _nextAttemptId = 1;

		public Missions(string dataFolder, Players players)
		{
			_dataFolder = dataFolder;
			_players = players;
		}

		// Pays the attempt cost; answers attemptId + the config, kept for the replay.
		public JSONNode Start(Player player, int missionId, JSONNode heroes)
		{
			var mission = _players.Item<LibraryItemMission>(missionId);
			var file = Path.Combine(_dataFolder, "server", "missions", missionId + ".json");
			if (mission == null || !File.Exists(file))
			{
				throw new RpcException(404, "unknown mission " + missionId);
			}
			_players.Pay(player, mission.AttemptCost);

			var config = JSON.Parse(File.ReadAllText(file));
			foreach (JSONNode obj in config["objects"].AsArray)
			{
				if (obj["type"].Value == "hero")
				{
					FillHero(player, obj);
				}
			}
			// The skills the team takes into battle: each hero's first skill (the mission's own if no hero is sent).
			if (heroes.Count > 0)
			{
				config["skills"] = new JSONArray();
			}
			foreach (JSONNode hero in heroes.AsArray)
			{
				var skill = new JSONObject();
				skill.Add("skillId", _players.Item<LibraryItemHero>(hero.AsInt).Tiers.Find(t => t.TierLevel == 1).SkillId);
				config["skills"].Add(skill);
			}
			foreach (JSONNode skill in config["skills"].AsArray)
			{
				FillSkill(player, skill);
			}
			var attemptId = _nextAttemptId++;
			config["attemptId"] = attemptId;
			_attempts[attemptId] = new Attempt { UserId = player.UserId, MissionId = missionId, Config = config.ToString() };
			return config;
		}

		// The player's stats at their level (lib level[]; the bonus items' start values) with the bonuses the Team
		// window adds to them: the collections' levels and the passive skills of all the hired heroes.
		void FillHero(Player player, JSONNode hero)
		{
			var level = _players.Amount(player, Players.PlayerLevel);
			var stats = _players.Lib.Level.Find(l => l.Level == level) ?? _players.Lib.Level.LastOrDefault();
			var bonuses = new Dictionary<int, double>();
			foreach (var collection in _players.All<LibraryItemCollection>())
			{
				var current = collection.Levels.Find(l => l.Level == _players.Get(player, collection.TypeId, "level"));
				if (current != null)
				{
					foreach (var bonus in current.BonusList)
					{
						AddBonus(bonuses, bonus.BonusId, bonus.Value);
					}
				}
			}
			foreach (var skill in _players.All<LibraryItemHeroSkill>())
			{
				var passive = skill.SkillData as SkillDataPassive;
				var skillLevel = skill.Levels.Find(l => l.Level == _players.Get(player, skill.TypeId, "level"));
				if (passive != null && skillLevel != null && skillLevel.Params.Count > 0
					&& _players.Get(player, skill.HeroId, "level") > 0)
				{
					AddBonus(bonuses, passive.BonusId, skillLevel.Params[0]);
				}
			}

			hero["level"] = level;
			if (stats != null)
			{
				hero["stamina"] = (int) Math.Round(stats.Stamina + BonusOf(bonuses, PermanentId.BonusStamina));
				hero["agility"] = (int) Math.Round(stats.Agility + BonusOf(bonuses, PermanentId.BonusAgility));
				hero["strength"] = (int) Math.Round(stats.Strength + BonusOf(bonuses, PermanentId.BonusStrength));
			}
			hero["critMultiplier"] = StartValue(PermanentId.BonusCritMultiplier) + BonusOf(bonuses, PermanentId.BonusCritMultiplier);
			hero["attackSpeed"] = StartValue(PermanentId.BonusAttackSpeed) + BonusOf(bonuses, PermanentId.BonusAttackSpeed);
			hero["movementSpeed"] = StartValue(PermanentId.BonusMovementSpeed) + BonusOf(bonuses, PermanentId.BonusMovementSpeed);
			hero["assetKeyCharacter"] = _players.Lib.Settings.Coregame.HeroCharacter;
			hero["assetKeyFrame"] = _players.Lib.Settings.Coregame.HeroFrame;
			var extra = new JSONArray();
			foreach (var bonus in bonuses.Where(b => b.Key >= PermanentId.BonusHealth && b.Key <= PermanentId.BonusIgnoreArmor).OrderBy(b => b.Key))
			{
				var node = new JSONObject();
				node.Add("bonusId", bonus.Key);
				node.Add("value", bonus.Value);
				extra.Add(node);
			}
			hero["extraBoosts"] = extra;
		}

		static void AddBonus(Dictionary<int, double> bonuses, int bonusId, float value)
		{
			bonuses[bonusId] = BonusOf(bonuses, bonusId) + (double) (decimal) value;
		}

		static double BonusOf(Dictionary<int, double> bonuses, int bonusId)
		{
			return bonuses.ContainsKey(bonusId) ? bonuses[bonusId] : 0;
		}

		double StartValue(int bonusId)
		{
			var bonus = _players.Item<LibraryItemBonus>(bonusId);
			return bonus == null ? 0 : (double) (decimal) bonus.StartValue;
		}

		// An active skill's action is the library's, its amount the player's stock of its consumable; its params are
		// those of the player's level of it (the config's own if the player has not learned it).
		void FillSkill(Player player, JSONNode node)
		{
			var skill = _players.Item<LibraryItemHeroSkill>(node["skillId"].AsInt);
			var active = skill == null ? null : skill.SkillData as SkillDataActive;
			if (active == null)
			{
				return;
			}
			node["action"] = active.Action.ToString();
			node["amount"] = _players.Amount(player, active.ConsumableId);
			var level = skill.Levels.Find(l => l.Level == _players.Get(player, skill.TypeId, "level"));
			if (level != null)
			{
				var prms = new JSONArray();
				foreach (var p in level.Params)
				{
					prms.Add(new JSONNumber((double) (decimal) p));
				}
				node["params"] = prms;
			}
		}

		// Replays the moves as the client played them (its mission's tutorial scenarios included), then applies
		// the outcome: skills bought (gems) and used (consumables), kills, and on victory the completion and rewards.
		public JSONNode End(Player player, int attemptId, JSONNode moves)
		{
			Attempt attempt;
			if (!_attempts.TryGetValue(attemptId, out attempt) || attempt.UserId != player.UserId)
			{
				throw new RpcException(404, "unknown attempt " + attemptId);
			}
			var mission = _players.Item<LibraryItemMission>(attempt.MissionId);
			var config = JSON.Parse(attempt.Config);

			var engine = new CoreEngine(config);
			foreach (var scenario in _players.Lib.Tutorial.OfType<TutorialItemInMission>())
			{
				if (scenario.Trigger.MissionId == attempt.MissionId)
				{
					engine.AddScenario(scenario);
				}
			}
			engine.SetRenderer(new CliRenderer());
			engine.Start();
			foreach (JSONNode move in moves.AsArray)
			{
				PlayerInput input;
				try
				{
					input = PlayerInput.FromCode(move.Value);
				}
				catch (Exception)
				{
					throw new RpcException(400, "unknown move " + move.Value);
				}
				engine.FeedPlayerInput(input);
			}
			var stats = JSON.Parse(engine.GetJsonStatistics());
			var victory = stats["status"].Value == "victory";

			var battleCost = _players.Lib.Settings.Coregame.InBattleCost;
			var gems = 0;
			foreach (JSONNode buy in stats["buy_skills"].AsArray)
			{
				var amount = buy["amount"].AsInt;
				gems += amount == 10 && battleCost.X10.Count > 0 ? battleCost.X10[0].Amount
					: amount * (battleCost.X1.Count > 0 ? battleCost.X1[0].Amount : 0);
			}
			_players.Pay(player, new[] { new[] { Players.Gems, gems } });
			foreach (JSONNode buy in stats["buy_skills"].AsArray)
			{
				var consumable = ConsumableOf(buy["typeId"].AsInt);
				if (consumable > 0)
				{
					_players.Give(player, consumable, buy["amount"].AsInt);
				}
			}
			foreach (JSONNode use in stats["skill_usage"].AsArray)
			{
				var consumable = ConsumableOf(use["typeId"].AsInt);
				if (consumable > 0)
				{
					_players.Take(player, consumable, Math.Min(use["count"].AsInt, _players.Amount(player, consumable)));
				}
			}
			foreach (JSONNode killed in stats["monsters"].AsArray)
			{
				foreach (JSONNode obj in config["objects"].AsArray)
				{
					if (obj["id"].IsNumber && obj["id"].AsInt == killed.AsInt)
					{
						_players.Event(player, "coregame", "kill", obj["typeId"].AsInt, 1);
					}
				}
			}

			var reward = new JSONArray();
			if (victory)
			{
				_players.Set(player, attempt.MissionId, "completed", 1);
				player.Wins.Add(Players.Now());
				_players.Event(player, "complete", "mission", attempt.MissionId, 1);
				foreach (var ranged in mission.Rewards)
				{
					var amount = _players.Roll(ranged);
					if (amount > 0)
					{
						_players.Give(player, ranged.TypeId, amount);
						var item = new JSONObject();
						item.Add("typeId", ranged.TypeId);
						item.Add("amount", amount);
						reward.Add(item);
					}
				}
			}

			var objectives = new JSONArray();
			foreach (var goal in mission.Goals)
			{
				var entry = engine.MissionGoals.Find(e => e.Id == goal.EntryId);
				var objective = new JSONObject();
				objective.Add("assetKey", goal.AssetKey);
				objective.Add("progress", entry == null ? 0 : entry.Progress);
				objective.Add("count", goal.Amount);
				objective.Add("isMain", goal.IsMain);
				objectives.Add(objective);
			}

			_attempts.Remove(attemptId);
			var answer = new JSONObject();
			answer.Add("victory", victory);
			answer.Add("reward", reward);
			answer.Add("objectives", objectives);
			return answer;
		}

		int ConsumableOf(int skillId)
		{
			var skill = _players.Item<LibraryItemHeroSkill>(skillId);
			var active = skill == null ? null : skill.SkillData as SkillDataActive;
			return active == null ? 0 : active.ConsumableId;
		}
	}
}
