/*
 * Lists daily goal states, from uninitialized to redeemed, and goal kinds.
 */
namespace BE
{
	public enum DailyGoalStatus
	{
		Uninitialized,
		Active,
		Completed_Not_Redeemed,
		Completed_And_Redeemed,
	}

	public enum DailyGoalTypes
	{
		None,
		Spin,
		Symbol,
		DON,
		Bonus,
	}
}
