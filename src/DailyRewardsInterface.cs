using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// The DailyBonus dialog's part: shows the daily bonus of the player's level and records its claim.
	/// </summary>
	public class DailyRewardsInterface : MonoBehaviour
	{
		public Text BonusText;

		void OnEnable()
		{
			BonusText.text = BEExperienceManager.GetDailyBonus(BESetting.Experience).ToString("#,###0") + " coins!";
		}

		/// <summary>
		/// Records today's claim and returns the bonus; the caller pays it.
		/// </summary>
		public int OnClaimClick()
		{
			PlayerPrefs.SetString(DailyRewards.LastClaimKey, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
			return BEExperienceManager.GetDailyBonus(BESetting.Experience);
		}
	}
}
