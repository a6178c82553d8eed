using UnityEngine;

namespace BE
{
	public class DailyRewards : MonoBehaviour
	{
		public static DailyRewards instance;

		void Awake()
		{
			instance = this;
		}

		public void SetDailyRewardLocalNotification()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}
	}
}
