using UnityEngine;

namespace BE
{
	public class TimedRewards : MonoBehaviour
	{
		public static TimedRewards instance;

		public void ForceUpdate()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}

		public void SetHourlyRewardLocalNotification()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}
	}
}
