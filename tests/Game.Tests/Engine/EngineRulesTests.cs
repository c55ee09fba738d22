/*
 * Checks single combat and movement rules on tiny maps: damage from attack, armor, crit and dodge,
 * health floored at zero, tower line of sight, attack speed, the path finder, take-goal counting
 * and dialogue triggers. Each case plays a few codes and reads one resulting value.
 */
using Xunit;
using static Game.Tests.Engine.Battle;

namespace Game.Tests.Engine
{
	public class EngineRulesTests
	{
		/// <summary>
		/// Rows: armor 5 leaves 100 - 16 = 84; armor 30 with a bonus 51 of 25 also gives 84, as
		/// with 30 - 25 = 5; armor 50 stops all 21; bonus 47 against no anti-crit doubles the hit
		/// to 42; a dodgePercent of 1 leaves 100.
		/// </summary>
		[Theory]
		[InlineData("", ",\"armor\":5", 100 - (21 - 5))]
		[InlineData(",\"extraBoosts\":[{\"bonusId\":51,\"value\":25}]", ",\"armor\":30", 100 - (21 - 5))]
		[InlineData("", ",\"armor\":50", 100)]
		[InlineData(",\"extraBoosts\":[{\"bonusId\":47,\"value\":1}]", ",\"antiCritPercent\":0", 100 - 21 * 2)]
		[InlineData("", ",\"dodgePercent\":1", 100)]
		public void DamageIsAttackLessArmourWithCritAndDodge(string hero, string monster, int health)
		{
			var b = new Battle(Mission(new[] {"..."}, Hero(0, 0, hero) + "," + Monster(10, 1, 0, ",\"health\":100" + monster)));

			b.Play("R");

			Assert.Equal(health, b.Char(10).Health);
		}

		[Fact]
		public void DamageNeverTakesMoreThanTheHealthLeftAndTheHeroDies()
		{
			var b = new Battle(Mission(new[] {"..."}, Hero(0, 0) + "," + Monster(10, 1, 0, ",\"health\":100,\"attack\":500")));

			// Two turns next to a monster with 500 attack: the hero's health stops at 0, not
			// below, and the battle ends in defeat.
			b.Play("U", "L");

			Assert.Equal(0, b.Ctx.Hero.Health);
			Assert.False(b.Victory);
			Assert.Equal("defeat", b.Stats["status"].Value);
		}

		[Theory]
		[InlineData("....", 40)]
		[InlineData(".#..", 50)]
		public void TowersShootWithinTheirRadiusUnlessAWallIsInTheWay(string row, int health)
		{
			// The tower at (2,0) with radius 2 hits the open row for 10 (50 to 40); a wall at
			// (1,0) between them keeps the hero at 50.
			var b = new Battle(Mission(new[] {row}, Hero(0, 0) + "," + Monster(20, 2, 0, ",\"radius\":2", "tower")));

			b.Play("U", "L");

			Assert.Equal(health, b.Ctx.Hero.Health);
		}

		[Fact]
		public void SlowMonsterKeepsItsAttackSpeedAfterWaitingOutOfReach()
		{
			var b = new Battle(Mission(new[] {"......"}, Hero(0, 0) + "," + Monster(10, 5, 0, ",\"health\":1000,\"attackSpeed\":2")));

			// Over these fourteen codes a monster with attackSpeed 2 lands exactly two hits of 10,
			// including after the R steps take the hero out of its reach and back.
			b.Play("U", "B", "U", "B", "U", "B", "R", "R", "R", "R", "U", "B", "U", "B");

			Assert.Equal(50 - 2 * 10, b.Ctx.Hero.Health);
		}

		[Fact]
		public void PathFinderLeadsAroundWallsToAnAttackSpot()
		{
			var b = new Battle(Mission(new[] {".#.", ".#.", "..."}, Hero(0, 0) + "," + Monster(10, 2, 0)));
			var finder = b.Ctx.PathFinder;

			// Walls fill column 1 on rows 0 and 1, so the spot found for (2,0) and (0,0) is (2,1),
			// reached around the wall through the bottom row.
			var step = finder.FindNearestAttackSpot(b.Tile(2, 0), b.Tile(0, 0), 1, t => t != null);

			Assert.Same(b.Tile(2, 1), step);
			Assert.Same(b.Tile(0, 1), finder.FindNearestAttackSpot(b.Tile(0, 1), b.Tile(0, 0), 1, t => t != null));
			// The wall at (1,0) blocks the check along row 0, while the open bottom row allows it.
			Assert.False(finder.CanXRayAttack(2, 0, 0, 0, 2));
			Assert.True(finder.CanXRayAttack(2, 2, 0, 2, 2));
		}

		[Fact]
		public void TakeGoalCountsOnlyItsTypeUpToItsCountAndAllGoalsWin()
		{
			// Only items of typeId 77 count, and the goal needs 2 of them; the typeId 78 item at
			// (1,0) stays on its tile.
			var b = new Battle(Mission(new[] {"....."}, Hero(0, 0)
				+ "," + Item("missionItem", 20, 1, 0, ",\"typeId\":78")
				+ "," + Item("missionItem", 21, 2, 0, ",\"typeId\":77")
				+ "," + Item("missionItem", 22, 3, 0, ",\"typeId\":77")
				+ "," + Item("missionItem", 23, 4, 0, ",\"typeId\":77"),
				"{\"id\":1,\"type\":\"take\",\"isMain\":true,\"count\":2,\"targetTypeId\":77}"));

			b.Play("R", "R");
			Assert.Single(b.Tile(1, 0).MapObjects);
			Assert.Equal(1, b.Engine.MissionGoals[0].Progress);
			Assert.Null(b.Victory);
			// The second typeId 77 item completes the only goal and wins, so the third one at
			// (4,0) is never needed.
			b.Play("R");

			Assert.Equal(2, b.Engine.MissionGoals[0].Progress);
			Assert.True(b.Victory);
		}

		[Fact]
		public void DialogueTriggersMatchTheirTargetAndFireOnce()
		{
			var b = new Battle(Mission(new[] {"......", "......"}, Hero(0, 0)
				+ "," + Monster(10, 2, 0, ",\"radius\":2,\"attack\":0")
				+ "," + Monster(11, 5, 1, ",\"radius\":2,\"attack\":0")
				+ "," + Item("missionItem", 20, 1, 1, ",\"typeId\":77"),
				"{\"id\":1,\"type\":\"take\",\"isMain\":false,\"count\":1,\"targetTypeId\":77},"
				+ "{\"id\":2,\"type\":\"kill\",\"isMain\":true,\"count\":1,\"targetTypeIds\":[999]}",
				"{\"trigger\":{\"type\":\"onEnemyActivate\",\"typeId\":100,\"targetId\":11},\"texts\":[{\"speaker\":{\"type\":\"fixed\",\"targetId\":11},\"text\":\"eleven\"}]},"
				+ "{\"trigger\":{\"type\":\"onPlayerMoveNumber\",\"stepNumber\":2},\"texts\":[{\"speaker\":{\"type\":\"triggerOwner\"},\"text\":\"second\"}]},"
				+ "{\"trigger\":{\"type\":\"onItemCollected\",\"typeId\":77},\"texts\":[{\"speaker\":{\"type\":\"triggerOwner\"},\"text\":\"found\"}]}"));

			// Only monster 11 matches the onEnemyActivate target, and each text shows once, in the
			// order its trigger was met: the second move, the typeId 77 pickup, then monster 11
			// activating.
			b.Play("U", "B", "R", "R", "R", "R");

			Assert.Equal(new[] {"second", "found", "eleven"}, b.Shown);
		}
	}
}
