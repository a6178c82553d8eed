using UnityEngine;

namespace BE
{
	public class TimedRewards : MonoBehaviour
	{
		public static TimedRewards instance;

		void Awake()
		{
			instance = this;
		}

		// Left empty until issue 8 (Lobby rewards) writes it; the lobby calls it when its dialogs close.
		public void ForceUpdate()
		{
		}

		public void SetHourlyRewardLocalNotification()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}
	}
}
