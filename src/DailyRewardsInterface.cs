using UnityEngine;

namespace BE
{
	public class DailyRewardsInterface : MonoBehaviour
	{
		public int OnClaimClick()
		{
			throw new System.NotImplementedException("issue 8, Lobby rewards");
		}
	}
}
