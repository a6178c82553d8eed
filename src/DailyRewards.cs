using UnityEngine;

namespace BE
{
	public class DailyRewards : MonoBehaviour
	{
		public static DailyRewards instance;

		public void SetDailyRewardLocalNotification()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}
	}
}
