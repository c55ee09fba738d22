/*
 * Unit tests of the game's rules against the shipped library and a new player's start state: cost
 * and requirement checks, skill upgrade rejection, reward amount parsing, tutorial balance read
 * from lib.json, state updates and text language switching. Props such as a checker's result only
 * change after BaseProp.Tick recomputes them.
 */
using System.Linq;
using library.amount;
using library.amount.rewardAmount;
using library.requirements;
using state;
using state.checker;
using system.localization;
using system.storage;
using ui.x.prop;
using utils.SimpleJSON;
using Xunit;

namespace Game.Tests.State
{
	public class LibraryRulesTests
	{
		/// <summary>
		/// xUnit builds a new instance per test, so every test starts from the same static library
		/// and state.
		/// </summary>
		public LibraryRulesTests()
		{
			TestEnv.InitLibrary();
		}

		/// <summary>
		/// Wraps item fragments in {"items":[...]}, the shape Requirements reads.
		/// </summary>
		static Requirements Req(string items) => new Requirements(JSON.Parse("{\"items\":[" + items + "]}"));

		[Fact]
		public void CostIsRejectedUntilThePlayerHasEnough()
		{
			var cost = GameState.LibSettings.ChangeNameCost;
			var ok = CostChecker.CheckOkAuto(cost);
			BaseProp.Tick();
			Assert.True(ok.Get());

			// 49 gems (typeId 2) fall short of the name change cost, so the same prop turns false
			// after the next tick.
			GameState.UpdateState(JSON.Parse(@"{""items"":[{""typeId"":2,""amount"":49}]}"));
			BaseProp.Tick();

			Assert.False(ok.Get());
			Assert.True(CostChecker.AsValue(cost)[0].Rejected);
		}

		[Fact]
		public void RequirementsCheckResourcesHeroLevelsAndHeroCounts()
		{
			// 500 passes and 501 fails, so the start state holds exactly 500 of typeId 3.
			Assert.True(ReqChecker.CheckOk(Req(@"{""type"":""resource"",""typeId"":3,""amount"":{""type"":""fixed"",""amount"":500}}")));
			Assert.False(ReqChecker.CheckOk(Req(@"{""type"":""resource"",""typeId"":3,""amount"":{""type"":""fixed"",""amount"":501}}")));
			Assert.False(ReqChecker.CheckOk(Req(@"{""type"":""heroLevel"",""typeId"":100,""level"":{""type"":""fixed"",""amount"":2}}")));
			Assert.True(ReqChecker.CheckOk(Req(@"{""type"":""hero"",""typeId"":100,""level"":{""type"":""fixed"",""amount"":1},""tier"":{""type"":""fixed"",""amount"":1}}")));

			// At least two heroes of level 1 or more: false with only hero 100, true once 101 is
			// added.
			var twoHeroes = Req(@"{""type"":""heroLevelCount"",""level"":{""type"":""interval"",""min"":1},""count"":{""type"":""fixed"",""amount"":2}}");
			Assert.False(ReqChecker.CheckOk(twoHeroes));
			GameState.UpdateState(JSON.Parse(@"{""items"":[{""typeId"":101,""level"":1,""tier"":1}]}"));
			Assert.True(ReqChecker.CheckOk(twoHeroes));
		}

		[Fact]
		public void SkillsLastUpgradeHasItsCostAndRequirements()
		{
			var skill = GameState.OfTypeId<state.items.SSkill>(201);
			// Level 19 is not the top, and resource 3 is emptied, so the next upgrade exists but
			// is rejected for its cost.
			GameState.UpdateState(JSON.Parse(@"{""items"":[{""typeId"":201,""level"":19},{""typeId"":3,""amount"":0}]}"));
			BaseProp.Tick();

			Assert.False(skill.IsMaxLevel.Get());
			Assert.True(skill.IsNextLevelRejected.Get());
			Assert.NotNull(skill.NextLevelMainReject.Get());
		}

		[Fact]
		public void RewardAmountsParseByKind()
		{
			Assert.Equal(5, ((RewardAmountFixed) RewardAmount.FromJSON(JSON.Parse(@"{""type"":""fixed"",""value"":5}"))).Value);
			Assert.Equal(new[] {1, 2}, ((RewardAmountValues) RewardAmount.FromJSON(JSON.Parse(@"{""type"":""values"",""values"":[1,2]}"))).Values);
			Assert.Equal(2, ((RewardAmountChanced) RewardAmount.FromJSON(JSON.Parse(@"{""type"":""chanced"",""variants"":[{""chance"":50,""value"":1},{""chance"":50,""value"":9}]}"))).Variants.Count);
			Assert.Equal(RewardAmountType.Interval, RewardAmount.FromJSON(JSON.Parse(@"{""type"":""interval"",""min"":1,""max"":3}")).GetRewardAmountType());
		}

		// The first days: missions 5 and 7 once each leave the player at level 1 (the Old Fort is offered), the fort
		// (8) reaches level 2, and the cave's rope pays the Ship's (400) first level.
		[Fact]
		public void TutorialMissionsKeepLevelOneUntilTheFortAndTheCaveRopePaysTheShip()
		{
			var lib = JSON.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(TestEnv.Repo, "data", "lib", "lib.json")));
			JSONNode Of(JSONNode list, int typeId) => list.First(i => i["typeId"].AsInt == typeId);
			// Gives finds the mission item, then its reward of the given typeId, and reads its
			// "min" or "max"; level index 1 is the second level's experience threshold.
			int Gives(int mission, int typeId, string end) => Of(Of(lib["item"], mission)["rewards"], typeId)[end].AsInt;
			var level2 = lib["level"][1]["experience"].AsInt;

			Assert.True(Gives(5, 1, "max") + Gives(7, 1, "max") < level2);
			Assert.True(Gives(5, 1, "min") + Gives(7, 1, "min") + Gives(8, 1, "min") >= level2);
			Assert.True(Gives(7, 24, "min") >= Of(Of(lib["item"], 400)["levels"][1]["cost"], 24)["amount"].AsInt);
		}

		[Fact]
		public void StateUpdatesItemsAndNameAndSkipsUnknownItems()
		{
			// typeId 999 is not in the library; the update must skip it and still apply the other
			// items and the name.
			GameState.UpdateState(JSON.Parse(@"{""items"":[{""typeId"":3,""amount"":70},{""typeId"":999,""amount"":1},{""typeId"":100,""level"":2}],""name"":""Bob""}"));

			Assert.Equal(70, GameState.OfTypeId(3).NumValue.Get());
			Assert.Equal(2, GameState.OfTypeId<state.items.SHero>(100).Level.NumValue.Get());
			Assert.Equal("Bob", GameState.Name.Get());
		}

		[Fact]
		public void TextsFollowTheChosenLanguage()
		{
			TestEnv.CopyAssets("texts");
			LocalStorage.Language.Set("ru");
			L.SetLanguage();
			var ru = L.Btn.Continue.Translation;
			LocalStorage.Language.Set("en");
			L.SetLanguage();

			Assert.NotEqual(ru, L.Btn.Continue.Translation);
			Assert.Equal("Continue", L.Btn.Continue.Translation);
			// A number cast to L translates to its own digits, and an unknown key to itself.
			Assert.Equal("7", ((L) 7).Translation);
			Assert.Equal("no.such.key", L.OfKey("no.such.key").Translation);
		}
	}
}
