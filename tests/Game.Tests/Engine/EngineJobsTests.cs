/*
 * Drives whole missions through the Battle helper. Each test builds a mission from map rows and
 * JSON fragments for objects, goals, skills, dialogues and scenarios, plays move codes, then
 * checks the engine's context, tiles, characters, shown texts and statistics. No test shares state
 * with another. The expected numbers are traced from the configured values together with the
 * hero's 50 health and the 21 damage per hit seen throughout.
 */
using System.Linq;
using coregame.engine;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using Xunit;
using static Game.Tests.Engine.Battle;

namespace Game.Tests.Engine
{
	public class EngineJobsTests
	{
		[Fact]
		public void MissionIsSetUpFromItsConfig()
		{
			// In the rows '#' is a wall and 'x' a tile outside the map, as the checks on (1,1) and
			// (2,2) show; Monster(10, 2, 0) puts character 10 at x 2, y 0.
			var b = new Battle(Mission(new[] {"...", ".#.", "..x"}, Hero(0, 0) + "," + Monster(10, 2, 0),
				"{\"id\":1,\"type\":\"kill\",\"isMain\":true,\"count\":1,\"targetTypeIds\":[100]}",
				skills: "{\"action\":\"heal\",\"skillId\":201,\"amount\":2,\"params\":[10]}"));

			Assert.Equal((0, 0), (b.Ctx.Hero.Location.X, b.Ctx.Hero.Location.Y));
			Assert.Equal(50, b.Ctx.Hero.Health);
			Assert.Same(b.At(2, 0), b.Char(10));
			Assert.Equal(TerrainType.Wall, b.Tile(1, 1).TerrainType);
			Assert.Equal(TerrainType.OutOfMap, b.Tile(2, 2).TerrainType);
			// Single throws unless exactly one skill and one goal came from the JSON, so these
			// also check that nothing extra is added.
			Assert.Equal(SkillType.Heal, b.Engine.Skills.Single().GetSkillType());
			Assert.Equal(1, b.Engine.MissionGoals.Single().Required);
		}

		[Fact]
		public void HeroMovesClearsFogAndInvalidMovesAreRejected()
		{
			var b = new Battle(Mission(new[] {"....x", "....."}, Hero(0, 1)));
			Assert.True(b.Tile(2, 0).FogOfWar);

			// From (0,1) the path runs (1,1), (2,1), (2,0), (3,0); the hero stops at (3,0) beside
			// the out-of-map 'x' at (4,0), and the move statistic counts 4 of the five codes.
			b.Play("R", "R", "U", "R", "R");

			Assert.Equal((3, 0), (b.Ctx.Hero.Location.X, b.Ctx.Hero.Location.Y));
			Assert.False(b.Tile(2, 0).FogOfWar);
			// Neither (0,0) nor (4,1) was stepped on, so fog lifts around the path and not just on
			// it.
			Assert.True(b.Tile(0, 0).FogOfWar == false && b.Tile(4, 1).FogOfWar == false);
			Assert.Equal(4, b.Stats["move"].AsInt);
			// Replaying the same blocked R leaves PlayerMoves at the first five codes.
			b.Play("R");
			Assert.Equal(new[] {"R", "R", "U", "R", "R"}, b.Ctx.PlayerMoves);
		}

		[Fact]
		public void CombatKillsMonsterThatDropsRewardsAndWokenMonstersChase()
		{
			var b = new Battle(Mission(new[] {".....", "....."}, Hero(0, 0) + ","
				+ Monster(10, 1, 0, ",\"armor\":5,\"rewards\":[{\"typeId\":3,\"amount\":5}]") + ","
				+ Monster(11, 4, 1, ",\"health\":100,\"aggressivity\":5")));

			// R into the monster at (1,0) hits it, and the expected 30 - (21 - 5) = 14 is the
			// hero's 21 less its armor of 5.
			b.Play("R");
			Assert.Equal(30 - (21 - 5), b.Char(10).Health);
			// A second 16-point hit exceeds the 14 left, so after these codes the monster is dead,
			// its tile is empty and its type-3 reward is shown.
			b.Play("B", "R");

			Assert.False(b.Char(10).IsAlive());
			Assert.Empty(b.Tile(1, 0).MapObjects);
			Assert.Contains("reward 3", b.Shown);
			Assert.Equal(10, b.Stats["monsters"][0].AsInt);
			// The woken monster 11 closes in from (4,1) to (3,1) and deals 10 of the hero's 50;
			// the next U then lands the hero's full 21 on its 100, since it has no armor.
			b.Play("R", "R", "U");
			Assert.Equal((3, 1), (b.Char(11).Location.X, b.Char(11).Location.Y));
			Assert.Equal(40, b.Ctx.Hero.Health);
			b.Play("U");
			Assert.Equal(100 - 21, b.Char(11).Health);
		}

		[Fact]
		public void TrapsPotionsAndItemsActAndBoostsTickDown()
		{
			var b = new Battle(Mission(new[] {".....", "....."}, Hero(0, 0) + ","
				+ Item("trap", 20, 1, 0, ",\"effect\":\"explosion\",\"action\":{\"type\":\"trap\",\"damage\":7}") + ","
				+ Item("potion", 21, 2, 0, ",\"effect\":\"heal\",\"action\":{\"type\":\"heal\",\"value\":5}") + ","
				+ Item("missionItem", 22, 3, 0, ",\"typeId\":77") + ","
				+ Monster(10, 4, 1, ",\"boosts\":[{\"bonusType\":\"armor\",\"duration\":2,\"params\":[5]}]"),
				"{\"id\":1,\"type\":\"take\",\"isMain\":false,\"count\":2,\"targetTypeId\":77}"));
			// The armor boost holds for two moves: 5 after the first and 0 after the second.
			Assert.Equal(5, b.Char(10).Armor);

			// The trap at (1,0) takes 7 (50 to 43), the potion at (2,0) gives back 5 (48), and the
			// typeId 77 item at (3,0) counts 1 of the take goal's 2 and leaves its tile.
			b.Play("R");
			Assert.Equal(43, b.Ctx.Hero.Health);
			Assert.Equal(5, b.Char(10).Armor);
			b.Play("R");
			Assert.Equal(48, b.Ctx.Hero.Health);
			Assert.Equal(0, b.Char(10).Armor);
			b.Play("R");
			Assert.Equal(1, b.Engine.MissionGoals[0].Progress);
			Assert.DoesNotContain(b.Tile(3, 0).MapObjects, o => o.GetMapObjectType() == MapObjectType.MissionItem);
		}

		[Fact]
		public void SkillsActAndCanBeBoughtInBattle()
		{
			var b = new Battle(Mission(new[] {"......", "......"}, Hero(0, 1) + ","
				+ Item("trap", 20, 1, 1, ",\"effect\":\"explosion\",\"action\":{\"type\":\"trap\",\"damage\":20}") + ","
				+ Item("trap", 21, 2, 0, ",\"effect\":\"explosion\",\"action\":{\"type\":\"trap\",\"damage\":20}") + ","
				+ Monster(10, 3, 1, ",\"health\":100,\"attack\":0"),
				skills: "{\"action\":\"heal\",\"skillId\":201,\"amount\":1,\"params\":[10]},"
					+ "{\"action\":\"kidd\",\"skillId\":202,\"amount\":1,\"params\":[5,2,3]},"
					+ "{\"action\":\"detectMines\",\"skillId\":203,\"amount\":1,\"params\":[0,100,0,2]},"
					+ "{\"action\":\"napalm\",\"skillId\":204,\"amount\":1,\"params\":[6,3,2]}"));

			// The trap at (1,1) takes 20 (50 to 30) and HE heals the 10 in its params, back to 40.
			b.Play("R", "HE");
			Assert.Equal(40, b.Ctx.Hero.Health);
			// KI stuns monster 10 and takes 5 (100 to 95).
			b.Play("KI");
			Assert.Equal(CharacterEffect.Stun, b.Char(10).Effect);
			Assert.Equal(95, b.Char(10).Health);
			// Two traps were placed and one has been stepped on; the detector reports 1.
			b.Play("DE");
			Assert.Contains("Mines detected: 1", b.Shown);
			// NA takes another 6 (95 to 89) and ignites the monster, and the R played after it
			// leaves the hero at (1,1).
			b.Play("NA", "R");
			Assert.Equal(89, b.Char(10).Health);
			Assert.Equal(CharacterEffect.Ignite, b.Char(10).Effect);
			Assert.Equal((1, 1), (b.Ctx.Hero.Location.X, b.Ctx.Hero.Location.Y));
			// "+201x3" buys three of skill 201; buy_skills records the 3, and skill_usage holds
			// one entry for each of the four skill codes played.
			b.Play("+201x3");
			Assert.Equal(4, b.Engine.Skills[0].Amount);
			Assert.Equal(4, b.Stats["skill_usage"].Count);
			Assert.Equal(3, b.Stats["buy_skills"][0]["amount"].AsInt);
		}

		[Fact]
		public void EndAfterMainGoalFinishesWithTheMoves()
		{
			// With an open side goal, finishing the main goal does not end the mission; only an
			// End played after it does, and the End played before it is still kept in Moves.
			var b = new Battle(Mission(new[] {"...."}, Hero(0, 0) + "," + Monster(10, 1, 0, ",\"health\":20"),
				"{\"id\":1,\"type\":\"kill\",\"isMain\":true,\"count\":1,\"targetTypeIds\":[100]},"
				+ "{\"id\":2,\"type\":\"take\",\"isMain\":false,\"count\":1,\"targetTypeId\":77}"));

			b.Play("End");
			Assert.Null(b.Victory);
			b.Play("R");
			Assert.Equal(1, b.Engine.MissionGoals[0].Progress);
			Assert.Null(b.Victory);
			b.Play("End");

			Assert.True(b.Victory);
			Assert.Equal(new[] {"End", "R", "End"}, b.Moves);
		}

		[Fact]
		public void DialoguesAndTutorialScenariosRunOnTheirTriggers()
		{
			// The scenarios name missionId 5 and fire on start, on the step onto (1,0), on
			// character 10's death and at the end, alongside two dialogues for mission start and
			// the same tile.
			var b = new Battle(Mission(new[] {"......"}, Hero(0, 0) + "," + Monster(10, 2, 0, ",\"health\":20"),
				"{\"id\":1,\"type\":\"kill\",\"isMain\":true,\"count\":1,\"targetTypeIds\":[100]}",
				"{\"trigger\":{\"type\":\"onMissionStart\"},\"texts\":[{\"speaker\":{\"type\":\"triggerOwner\"},\"text\":\"Ahoy\"}]},"
				+ "{\"trigger\":{\"type\":\"onTileStep\",\"x\":1,\"y\":0},\"texts\":[{\"speaker\":{\"type\":\"avatar\",\"assetKey\":\"a\"},\"text\":\"Step\"}]}"),
				"{\"type\":\"inMission\",\"scenarioId\":1,\"trigger\":{\"type\":\"start\",\"missionId\":5},"
				+ "\"actions\":[{\"order\":1,\"type\":\"spawn\",\"id\":50,\"x\":5,\"y\":0,\"health\":10,\"assetKey\":\"npc\"}]}",
				"{\"type\":\"inMission\",\"scenarioId\":2,\"trigger\":{\"type\":\"tile\",\"missionId\":5,\"tiles\":[{\"x\":1,\"y\":0}]},"
				+ "\"actions\":[{\"order\":1,\"type\":\"immortal\"}]}",
				"{\"type\":\"inMission\",\"scenarioId\":3,\"trigger\":{\"type\":\"death\",\"missionId\":5,\"id\":10},"
				+ "\"actions\":[{\"order\":1,\"type\":\"openFog\",\"x\":4,\"y\":0,\"radius\":0}]}",
				"{\"type\":\"inMission\",\"scenarioId\":4,\"trigger\":{\"type\":\"end\",\"missionId\":5},"
				+ "\"actions\":[{\"order\":1,\"type\":\"hide\",\"id\":50}]}");
			// The start dialogue shows at construction, and the start scenario has already spawned
			// npc 50 at (5,0).
			Assert.Equal(new[] {"Ahoy"}, b.Shown);
			Assert.IsType<Npc>(b.At(5, 0));

			b.Play("R");
			Assert.Equal(new[] {"Ahoy", "Step"}, b.Shown);
			// The second R kills the 20-health monster: its death scenario opens fog at (4,0) with
			// radius 0, the only goal being done wins at once, and the end scenario hides npc 50.
			b.Play("R");
			Assert.False(b.Tile(4, 0).FogOfWar);
			Assert.Equal(50, b.Ctx.Hero.Health);
			Assert.True(b.Victory);
			Assert.Empty(b.Tile(5, 0).MapObjects);
		}

		[Fact]
		public void CaveOwnerSpeaksOnTheTileEveryWayIntoSmugglersCavePasses()
		{
			// Mission 7 from the repository data; Play returns the Battle, so Shown can be read
			// straight after.
			var cave = System.IO.File.ReadAllText(System.IO.Path.Combine(TestEnv.Repo, "data", "server", "missions", "7.json"));
			// The owner's line is the last text shown whether the cave is entered by U alone or by
			// R, U, L.
			Assert.Equal("Who dares enter my cave?", new Battle(cave).Play("U").Shown.Last());
			Assert.Equal("Who dares enter my cave?", new Battle(cave).Play("R", "U", "L").Shown.Last());
		}

		[Fact]
		public void StatisticsReportCountersAndStatus()
		{
			var b = new Battle(Mission(new[] {"...."}, Hero(0, 0) + "," + Monster(10, 1, 0, ",\"health\":20"),
				"{\"id\":1,\"type\":\"kill\",\"isMain\":true,\"count\":1,\"targetTypeIds\":[100]}"));
			// Before any move the status reads "uncomplete"; one R kills the 20-health monster and
			// completes the only goal.
			Assert.Equal("uncomplete", b.Stats["status"].Value);

			b.Play("R");

			var stats = b.Stats;
			Assert.Equal("victory", stats["status"].Value);
			Assert.Equal(1, stats["attack"].AsInt);
			Assert.Equal(2, stats["remove_fog"].AsInt);
			Assert.Equal(1, stats["mission_goals"][0]["progress"].AsInt);
			Assert.Equal(10, stats["monsters"][0].AsInt);
		}
	}
}
