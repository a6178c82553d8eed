using System.Linq;
using BE;
using Xunit;

/// <summary>
/// The level rules at their boundaries (machines unlock at levels 4, 8 and 12) and BENumber's
/// bounds.
/// </summary>
public class CountersTests
{
	/// <summary>
	/// Level 2 starts at 500 xp, 4 at 3,000, 8 at 17,000 and 12 at 52,000. Negative xp still gives
	/// level 1, and the level stops at 20.
	/// </summary>
	[Theory]
	[InlineData(-1, 1, 1)]
	[InlineData(0, 1, 1)]
	[InlineData(499, 1, 1)]
	[InlineData(500, 2, 1)]
	[InlineData(2999, 3, 1)]
	[InlineData(3000, 4, 2)]
	[InlineData(16999, 7, 2)]
	[InlineData(17000, 8, 3)]
	[InlineData(51999, 11, 3)]
	[InlineData(52000, 12, 4)]
	[InlineData(long.MaxValue, 20, 4)]
	public void LevelAndMachinesChangeAtTheLevelsXp(long xp, int level, int machines)
	{
		Assert.Equal(level, BEExperienceManager.GetLevelForExperience(xp));
		Assert.Equal(machines, BEExperienceManager.GetUnlockedMachines(xp));
	}

	[Fact]
	public void MachinesUnlockAtTheirLevels()
	{
		Assert.Equal(new[] { 1, 4, 8, 12 }, new[] { 1, 2, 3, 4 }.Select(BEExperienceManager.GetRequiredLevelForMachine));
		// True when going from the first level to the second crosses an unlock level: 3 to 4 and
		// 11 to 12 do, 4 to 7 does not.
		Assert.True(BEExperienceManager.HasMachineUnlockedByLevel(3, 4));
		Assert.True(BEExperienceManager.HasMachineUnlockedByLevel(11, 12));
		Assert.False(BEExperienceManager.HasMachineUnlockedByLevel(4, 7));
	}

	/// <summary>
	/// The max bet index is 2 below 1,500 xp and 3 from there, and it never passes 9.
	/// </summary>
	[Theory]
	[InlineData(0, 2)]
	[InlineData(1499, 2)]
	[InlineData(1500, 3)]
	[InlineData(long.MaxValue, 9)]
	public void MaxBetIndexIsTheLevelsMaxBet(long xp, int index)
	{
		Assert.Equal(index, BEExperienceManager.GetMaxBetIndexPerLine(xp));
		Assert.Equal(BEExperienceManager.GetMaxBetPerLineByXP(xp), BEExperienceManager.BetsPerLine[index]);
	}

	[Theory]
	[InlineData(499, 500, true)]
	[InlineData(0, 280000, true)]
	[InlineData(500, 1499, false)]
	[InlineData(0, 0, false)]
	public void LevelChangesOnlyAcrossABoundary(long oldXp, long newXp, bool changed)
	{
		Assert.Equal(changed, BEExperienceManager.HasLevelChanged(oldXp, newXp));
	}

	[Fact]
	public void NumberKeepsItsTargetWithinMinAndMax()
	{
		BENumber number = new BENumber(BENumber.IncType.VALUE, "0", 10, 100, 150);
		// The starting 150 is held to the maximum of 100.
		Assert.Equal(100, number.Target());
		number.ChangeTo(5);
		// 5 is raised to the minimum of 10.
		Assert.Equal(10, number.Target());
		number.ChangeDelta(50);
		Assert.Equal(60, number.Target());
		number.ChangeDelta(-1000);
		Assert.Equal(10, number.Target());

		// Adding 1 at int.MaxValue stays at the maximum instead of wrapping negative.
		BENumber gold = new BENumber(BENumber.IncType.VALUE, "0", 0, int.MaxValue, int.MaxValue);
		gold.ChangeDelta(1);
		Assert.Equal(int.MaxValue, gold.Target());
	}
}
